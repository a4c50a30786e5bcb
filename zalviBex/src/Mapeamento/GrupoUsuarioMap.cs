/*
 * Maps GrupoUsuario entities and their Permissoes collection to the grupo_usuario table.
 */
using FluentNHibernate.Mapping;
using zalviBex.Modelos;

namespace zalviBex.Mapeamento
{
    public class GrupoUsuarioMap : ClassMap<GrupoUsuario>
    {
        public GrupoUsuarioMap()
        {
            Id(f => f.Id).GeneratedBy.Increment();
            Map(f => f.Descricao);

            Map(f => f.CodigoRetaguarda);
            Map(f => f.SequenciaSincronizacao);

            // Inverse: permission rows own the link; ones dropped from the bag get deleted.
            HasMany(f => f.Permissoes).AsBag().Inverse().Cascade.AllDeleteOrphan();

            Table("grupo_usuario");
        }
    }
}
