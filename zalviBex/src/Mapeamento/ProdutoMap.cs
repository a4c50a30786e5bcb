/*
 * Maps Produto onto the "produto" table with Fluent NHibernate: scalar properties become columns,
 * Tributo and Unidade become many-to-one references, and Referencias becomes a one-to-many
 * collection.
 */
using FluentNHibernate.Mapping;
using zalviBex.Modelos;

namespace zalviBex.Mapeamento
{
    public class ProdutoMap : ClassMap<Produto>
    {
        public ProdutoMap()
        {
            // Assigned means NHibernate generates no key, so Id must be set before a Produto is
            // saved.
            base.Id(p => p.Id).GeneratedBy.Assigned();

            base.Map(p => p.Descricao);
            base.Map(p => p.CodigoBarra);
            base.Map(p => p.ValorVenda);
            base.Map(p => p.SequenciaSincronizacao);
            base.Map(p => p.CodigoRetaguarda);
            base.Map(p => p.ModalidadeBC);
            base.Map(p => p.ModalidadeBCST);
            base.Map(p => p.Origem);
            base.Map(p => p.NCM);
            base.Map(p => p.CST_PIS);
            base.Map(p => p.CST_COFINS);
            base.Map(p => p.CFOP);
            base.Map(p => p.TipoMercadoria);
            base.Map(p => p.CodigoReferencia);
            // Inativo is the only property explicitly declared nullable here.
            base.Map(p => p.Inativo).Nullable();

            base.References(p => p.Tributo);
            base.References(p => p.Unidade);

            base.HasMany(p => p.Referencias);

            base.Table("produto");
        }
    }
}
