/*
 * Maps PlanoPagamento's identifier and six plain properties onto the PLANO_PAGAMENTO table through
 * Fluent NHibernate.
 */
using FluentNHibernate.Mapping;
using zalviBex.Modelos;

namespace zalviBex.Mapeamento
{
    public class PlanoPagamentoMap : ClassMap<PlanoPagamento>
    {
        public PlanoPagamentoMap()
        {
            Id(x => x.Id);

            Map(x => x.Descricao);
            Map(x => x.ExigeEntrada);
            Map(x => x.IntervaloDias);
            Map(x => x.QuantidadeParcelas);
            Map(x => x.SequenciaSincronizacao);
            Map(x => x.CodigoRetaguarda);

            // Backticks make NHibernate quote the table name in generated SQL.
            Table("`PLANO_PAGAMENTO`");
        }
    }
}
