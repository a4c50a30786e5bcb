/*
 * Maps promotions for NHibernate through FluentNHibernate: an identifier, a date range, a discount
 * percentage, sync columns and an item collection.
 */
using FluentNHibernate.Mapping;
using zalviBex.Modelos;

namespace zalviBex.Mapeamento
{
    public class PromocaoMap : ClassMap<Promocao>
    {
        public PromocaoMap()
        {
            Id(x => x.Id);
            
            Map(x => x.Descricao);

            Map(x => x.DataInicial);
            
            Map(x => x.DataFinal);

            Map(x => x.PercentualDesconto);

            Map(x => x.CodigoRetaguarda);

            Map(x => x.SequenciaSincronizacao);

            Map(x => x.Inativo);

            // One-to-many collection of items; PromocaoItemMap maps the matching many-to-one
            // Promocao reference on each item.
            HasMany(x => x.Items);
        }
    }
}
