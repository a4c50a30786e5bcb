/*
 * Maps the Orcamento entity to its table with Fluent NHibernate: a primary key, scalar columns,
 * one reference to Cliente and two child collections, all built when the mapping is constructed.
 */
using FluentNHibernate.Mapping;
using zalviBex.Modelos;

namespace zalviBex.Mapeamento
{
    public class OrcamentoMap : ClassMap<Orcamento>
    {
        public OrcamentoMap()
        {
            // Only the key gets an explicit column name; each Map call without one uses the
            // property name as its column.
            Id(x => x.Id, "Id_Orcamento");
            Map(x => x.Numero);
            Map(x => x.ValorBruto);
            Map(x => x.ValorLiquido);
            Map(x => x.ValorDesconto);
            Map(x => x.ValorAcrescimo);
            Map(x => x.DescontoItens);
            Map(x => x.AcrescimoItens);
            Map(x => x.TipoOrcamento);
            Map(x => x.Impresso);
            Map(x => x.DataEmissao);
            Map(x => x.Status);
            Map(x => x.CNPJ_CPF);
            Map(x => x.NomeCliente);
            Map(x => x.TotalProdutos);
            Map(x => x.TotalServicos);
            Map(x => x.PercentualAcrescimo);
            Map(x => x.PercentualDesconto);
            References(x => x.Cliente);
            // No Inverse or Cascade is set, so NHibernate's defaults apply to both collections.
            HasMany(x => x.Items);
            HasMany(x => x.Pagamentos);
        }
    }
}
