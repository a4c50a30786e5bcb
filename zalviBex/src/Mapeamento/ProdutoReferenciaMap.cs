/*
 * Maps ProdutoReferencia's identifier, barcode and inactive flag onto the PRODUTO_REFERENCIA
 * table.
 */
using FluentNHibernate.Mapping;
using zalviBex.Modelos;

namespace zalviBex.Mapeamento
{
    public class ProdutoReferenciaMap : ClassMap<ProdutoReferencia>
    {
        public ProdutoReferenciaMap()
        {
            Id(x => x.Id);

            Map(x => x.CodigoBarra);
            Map(x => x.Inativo);

            // A many-to-one link, so each reference row points to one Produto.
            References(x => x.Produto);
            Table("`PRODUTO_REFERENCIA`");
        }
    }
}
