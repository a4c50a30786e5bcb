/*
 * Maps OrcamentoPagamento to table ORCAMENTOPAGAMENTO for NHibernate, storing ValorPago,
 * DataVencimento and Parcela under an identifier.
 */
using FluentNHibernate.Mapping;
using zalviBex.Modelos;

namespace zalviBex.Mapeamento
{
    public class OrcamentoPagamentoMap : ClassMap<OrcamentoPagamento>
    {
        public OrcamentoPagamentoMap()
        {
            Id(t => t.Id);
            // Each payment row refers to one Orcamento and one Titulo through many-to-one
            // references.
            References(t => t.Orcamento);
            References(t => t.Titulo);
            Map(t => t.ValorPago);
            Map(t => t.DataVencimento);
            Map(t => t.Parcela);
            Table("ORCAMENTOPAGAMENTO");
        }
    }
}
