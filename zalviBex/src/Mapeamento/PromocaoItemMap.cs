/*
 * Maps promotion items for NHibernate through FluentNHibernate: an identifier, four plain columns
 * and two many-to-one links.
 */
using FluentNHibernate.Mapping;
using zalviBex.Modelos;

namespace zalviBex.Mapeamento
{
    public class PromocaoItemMap : ClassMap<PromocaoItem>
    {
        public PromocaoItemMap()
        {
            Id(x => x.Id);

            Map(x => x.Inativo);

            Map(x => x.ValorVenda);

            Map(x => x.SequenciaSincronizacao);

            Map(x => x.CodigoRetaguarda);

            // Each item points to one product and one promotion as many-to-one associations.
            References(x => x.Produto);

            References(x => x.Promocao);
        }
    }
}
