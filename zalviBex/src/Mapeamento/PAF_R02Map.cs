/*
 * Maps the PAF_R02 entity for Fluent NHibernate, with Id as its identifier and each other listed
 * property as a persisted column.
 */
using FluentNHibernate.Mapping;
using zalviBex.Modelos;

namespace zalviBex.Mapeamento
{
    public class PAF_R02Map : ClassMap<PAF_R02>
    {
        public PAF_R02Map()
        {
            Id(a => a.Id);
            Map(a => a.SerieECF);
            Map(a => a.CRZ);
            Map(a => a.CRO);
            Map(a => a.COO);
            Map(a => a.DataMovimento);
            Map(a => a.DataEmissao);
            Map(a => a.HoraEmissao);
            Map(a => a.VendaBruta);
            Map(a => a.VendaLiquida);
            Map(a => a.GrandeTotal);
            Map(a => a.COOInicial);
            Map(a => a.COOFinal);
            // Setting the table name explicitly keeps it from depending on naming conventions.
            Table("PAF_R02");
        }
    }
}
