/*
 * Maps the GrupoUsuarioPermissao entity with Fluent NHibernate to table permissao_grupo: Id as
 * identifier, each permission flag and sync field as a column, and Grupo as a many-to-one link.
 */
using FluentNHibernate.Mapping;
using zalviBex.Modelos;

namespace zalviBex.Mapeamento
{
    public class GrupoUsuarioPermissaoMap : ClassMap<GrupoUsuarioPermissao>
    {
        public GrupoUsuarioPermissaoMap()
        {
            Id(x => x.Id);
            Map(x => x.Rotina);
            Map(x => x.Acessar);
            Map(x => x.Alterar);
            Map(x => x.Excluir);
            Map(x => x.Incluir);
            Map(x => x.TipoRotina);
            Map(x => x.Liberar);
            Map(x => x.CodigoRetaguarda);
            Map(x => x.SequenciaSincronizacao);
            // Many-to-one to the group entity; with no column given, Fluent NHibernate's default
            // foreign key column name applies unless a convention changes it.
            References(x => x.Grupo);
            // Overrides the default table name derived from the class name.
            Table("permissao_grupo");
        }
    }
}
