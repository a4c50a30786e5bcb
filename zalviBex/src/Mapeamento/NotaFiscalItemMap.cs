/*
 * Maps the NotaFiscalItem entity to database columns with FluentNHibernate. The constructor
 * registers the identifier, three many-to-one associations and the scalar columns, and enables
 * second-level caching for the entity. No table name is given, so the configured conventions
 * decide it.
 */
using FluentNHibernate.Mapping;
using zalviBex.Modelos;

namespace zalviBex.Mapeamento
{
    public class NotaFiscalItemMap : ClassMap<NotaFiscalItem>
    {
        public NotaFiscalItemMap()
        {
            Id(x => x.Id, "id");
            // Each References call maps a many-to-one association, so the named column stores the
            // related entity's foreign key rather than a copy of its data.
            References(x => x.Produto, "produto_id");
            References(x => x.NotaFiscal, "nota_fiscal_id");
            // Each Map call binds one scalar property to the named column.
            Map(x => x.Descricao, "descricao");
            Map(x => x.ValorUnitario, "valor_unitario");
            Map(x => x.Quantidade, "quantidade");
            Map(x => x.ValorTotal, "valor_total");
            Map(x => x.ValorDesconto, "valor_desconto");
            Map(x => x.TotalDesconto, "total_desconto");
            Map(x => x.AliquotaICMS, "aliquota_icms");
            Map(x => x.CFOP, "cfop");
            Map(x => x.CST, "cst");
            Map(x => x.CSTPIS, "cst_pis");
            Map(x => x.ValorPIS, "valor_pis");
            Map(x => x.CSTCOFINS, "cst_cofins");
            Map(x => x.ValorCOFINS, "valor_cofins");
            Map(x => x.CSTIPI, "cost_ipi");
            Map(x => x.ValorIPI, "valor_ipi");
            Map(x => x.BaseICMS, "base_icms");
            Map(x => x.ValorICMS, "valor_icms");
            Map(x => x.BaseICMSST, "base_icmsst");
            Map(x => x.ValorICMSST, "valor_icmsst");
            Map(x => x.Sequencia, "sequencia");
            Map(x => x.ValorTributos, "valor_tributos");
            Map(x => x.ValorLiquido, "valor_liquido");
            References(x => x.Tributo, "tributo_id");
            // The read-write cache strategy applies only when the session factory has a
            // second-level cache provider configured.
            Cache.ReadWrite();
        }
    }
}
