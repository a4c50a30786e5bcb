/*
 * Fluent NHibernate mapping that stores MovimentoTitulo rows in the MovimentoTitulos table,
 * linking each row to one Movimento and one Titulo and keeping four value columns.
 */
using FluentNHibernate.Mapping;
using zalviBex.Modelos;

namespace zalviBex.Mapeamento
{
    public class MovimentoTituloMap : ClassMap<MovimentoTitulo>
    {
        public MovimentoTituloMap()
        {
            this.Id(x => x.Id);
            // Each References call maps a many-to-one foreign key to the referenced entity.
            this.References(x => x.Movimento);
            this.References(x => x.Titulo);

            this.Map(x => x.ValorEntrada);
            this.Map(x => x.ValorSaida);
            this.Map(x => x.ValorConferencia);
            this.Map(x => x.Diferenca);

            // Overrides the default table name, which would otherwise come from the class name.
            this.Table("MovimentoTitulos");
        }
    }
}
