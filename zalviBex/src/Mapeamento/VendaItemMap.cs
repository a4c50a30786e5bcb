/*
 * Maps the VendaItem entity to the VendaItem table through FluentNHibernate, declaring its
 * identifier, its scalar columns for quantities, prices, discounts, surcharges and tax bases,
 * rates and amounts, and many-to-one links to Venda and Produto.
 */
using FluentNHibernate.Mapping;
using zalviBex.Modelos;

namespace zalviBex.Mapeamento
{
    public class VendaItemMap: ClassMap<VendaItem>
    {
        public VendaItemMap()
        {
            Id(x => x.Id);
            Map(x => x.Sequencia);
            Map(x => x.Descricao);
            // References declares a many-to-one association, so each item row stores a foreign key
            // to its sale rather than copying sale data.
            References(x => x.Venda);
            References(x => x.Produto);
            Map(x => x.Quantidade);
            Map(x => x.ValorUnitario);
            Map(x => x.ValorTotal);
            Map(x => x.Cancelado);
            Map(x => x.ValorDesconto);
            Map(x => x.ValorAcrescimo);
            Map(x => x.TotalDesconto);
            Map(x => x.TotalAcrescimo);
            Map(x => x.BaseICMS);
            Map(x => x.BaseICMSST);
            Map(x => x.ValorICMS);
            Map(x => x.ValorICMSST);
            Map(x => x.AliquotaICMS);
            Map(x => x.BasePIS);
            Map(x => x.ValorPIS);
            Map(x => x.AliquotaPIS);
            Map(x => x.ValorPISST);
            Map(x => x.BaseCOFINS);
            Map(x => x.ValorCOFINS);
            Map(x => x.ValorCOFINSST);
            Map(x => x.AliquotaCOFINS);
            Map(x => x.CST_IPI);
            Map(x => x.CST_PIS);
            Map(x => x.CST_COFINS);
            Map(x => x.CFOP);
            Map(x => x.ValorTributos);
            Map(x => x.CST_CSOSN);
            Map(x => x.ValorBruto);
            Map(x => x.ValorLiquido);
            // Table names the table explicitly; its position after the columns is harmless, since
            // the constructor only records declarations.
            Table("VendaItem");
        }
    }
}
