/*
 * Maps the Titulo entity to the "Titulo" table with FluentNHibernate, using Id as the identifier
 * and each other property as a column of the same name.
 */
using FluentNHibernate.Mapping;
using zalviBex.Modelos;

namespace zalviBex.Mapeamento
{
    public class TituloMap : ClassMap<Titulo>
    {
        public TituloMap()
        {
            Id(x => x.Id);
            Map(x => x.Descricao);
            Map(x => x.TipoTitulo);
            Map(x => x.SequenciaSincronizacao);
            Map(x => x.CodigoRetaguarda);
            Map(x => x.CodigoPDV);
            Map(x => x.PermitirPDV);
            Map(x => x.DescricaoECF);
            // GerenciadorTEF is the only mapped property declared NOT NULL.
            Map(x => x.GerenciadorTEF).Not.Nullable();
            Table("Titulo");
        }
    }
}
