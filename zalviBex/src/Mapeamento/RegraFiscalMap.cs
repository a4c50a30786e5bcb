/*
 * Maps the RegraFiscal entity's identifier and six scalar properties to columns of the
 * RegrasFiscais table with FluentNHibernate.
 */
using FluentNHibernate.Mapping;
using zalviBex.Modelos;

namespace zalviBex.Mapeamento
{
    public class RegraFiscalMap : ClassMap<RegraFiscal>
    {
        public RegraFiscalMap() 
        {
            Id(x => x.Id);
            Map(x => x.CST_CSOSN);
            Map(x => x.Tipo);
            Map(x => x.GerarCreditoSN);
            Map(x => x.GerarICMS);
            Map(x => x.SequenciaSincronizacao);
            Map(x => x.CodigoRetaguarda);

            // Sets the table name explicitly rather than deriving it from the class name.
            Table("RegrasFiscais");
        }
    }
}
