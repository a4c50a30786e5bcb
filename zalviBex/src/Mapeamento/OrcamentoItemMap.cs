/*
 * Maps the OrcamentoItem entity for Fluent NHibernate: an identifier, plain value columns, and
 * many-to-one links to Produto and Orcamento.
 */
using FluentNHibernate.Mapping;
using zalviBex.Modelos;

namespace zalviBex.Mapeamento
{
    public class OrcamentoItemMap : ClassMap<OrcamentoItem>
    {
        public OrcamentoItemMap()
        {
            Id(x => x.Id);
            Map(x => x.Descricao);
            Map(x => x.ValorUnitario);
            Map(x => x.Quantidade);
            Map(x => x.ValorBruto);
            Map(x => x.ValorLiquido);
            Map(x => x.ValorDesconto);
            Map(x => x.ValorAcrescimo);
            Map(x => x.Sequencia);
            // References maps each link as a many-to-one foreign key column named by convention.
            References(x => x.Produto);
            References(x => x.Orcamento);
        }
    }
}
