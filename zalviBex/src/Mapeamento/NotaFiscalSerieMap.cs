/*
 * Maps NotaFiscalSerie to the notafiscalserie table through FluentNHibernate, with Id as the
 * identifier and five properties as columns.
 */
using FluentNHibernate.Mapping;
using zalviBex.Modelos;

namespace zalviBex.Mapeamento
{
    public class NotaFiscalSerieMap : ClassMap<NotaFiscalSerie>
    {
        public NotaFiscalSerieMap()
        {
            Id(x => x.Id);
            // No column names are given, so each column takes its property's name by default.
            Map(x => x.Modelo);
            Map(x => x.Serie);
            Map(x => x.Inativo);
            Map(x => x.Padrao);
            Map(x => x.NumeroInicial);

            Table("notafiscalserie");
        }
    }
}
