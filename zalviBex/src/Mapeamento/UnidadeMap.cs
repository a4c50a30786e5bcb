/*
 * Maps the Unidade model to table tgv_x_unidade, with Id as identifier and four mapped properties.
 */
using FluentNHibernate.Mapping;
namespace zalviBex.Mapeamento
{
    
    
    public class UnidadeMap : ClassMap<global::zalviBex.Modelos.Unidade>
    {
        
        public UnidadeMap()
        {
            // No generator is set, so Fluent NHibernate's default choice applies.
            this.Id(x => x.Id);
            this.Map(x => x.Descricao);
            this.Map(x => x.Sigla);
            this.Map(x => x.CodigoRetaguarda);
            this.Map(x => x.SequenciaSincronizacao);
            this.Table("tgv_x_unidade");
        }
    }
}
