/*
 * Fluent NHibernate mapping of the Tributo model onto table tgv_x_tributo, with Id as identifier
 * and each other mapped property stored as its own column.
 */
using FluentNHibernate.Mapping;
namespace zalviBex.Mapeamento
{
    
    
    public class TributoMap : ClassMap<global::zalviBex.Modelos.Tributo>
    {
        
        public TributoMap()
        {
            this.Id(x => x.Id);
            this.Map(x => x.Descricao);
            this.Map(x => x.CST);
            this.Map(x => x.CSOSN);
            this.Map(x => x.CFOP);
            this.Map(x => x.CodigoRetaguarda);
            this.Map(x => x.SequenciaSincronizacao);
            this.Map(x => x.Aliquota);
            this.Map(x => x.AliquotaECF);
            this.Table("tgv_x_tributo");
            // Class-level lazy loading lets NHibernate hand out proxies for Tributo in place of
            // loaded instances.
            this.LazyLoad();
        }
    }
}
