/*
 * Maps each Sangria to a row of the Sangrias table with FluentNHibernate, with its scalar values
 * and a link to its Movimento.
 */
using FluentNHibernate.Mapping;
using zalviBex.Modelos;

namespace zalviBex.Mapeamento
{
    public class SangriaMap : ClassMap<Sangria>
    {
        public SangriaMap()
        {
            Id(x => x.Id);
            // References makes a many-to-one link, stored as a foreign key column pointing at the
            // Movimento row.
            References(x => x.Movimento);
            Map(x => x.Valor);
            Map(x => x.Data);
            Map(x => x.Hora);
            Map(x => x.Historico);
            Map(x => x.CodigoRetaguarda);
            Map(x => x.NumeroCaixa);
            Map(x => x.Sincronizado);
            Table("Sangrias");
        }
    }
}
