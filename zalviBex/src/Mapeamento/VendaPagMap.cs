/*
 * Maps VendaPag for FluentNHibernate: Id as key, amounts and due date as columns.
 */
using FluentNHibernate.Mapping;
using zalviBex.Modelos;

namespace zalviBex.Mapeamento
{
    public class VendaPagMap : ClassMap<VendaPag>
    {
        public VendaPagMap()
        {
            Id(x => x.Id);
            Map(x => x.Sequencia);
            Map(x => x.DataVencimento);
            Map(x => x.ValorInformado);
            Map(x => x.ValorPago);
            Map(x => x.ValorTroco);

            // Many-to-one links, each stored as a foreign key column.
            References(x => x.Titulo);
            References(x => x.Venda);
        }
    }
}
