/*
 * Access flags (Acessar, Alterar, Incluir, Excluir, Liberar) for the routine named in Rotina, with
 * Grupo pointing back to its owning GrupoUsuario.
 */
using System;
using zalviBex.Enums;

namespace zalviBex.Modelos
{
    public class GrupoUsuarioPermissao : ModeloSincronizacao
    {
        public GrupoUsuarioPermissao()
        {
            // New permissions default to Rotina, so set TipoRotina explicitly for a table.
            TipoRotina = TipoRotinaEnum.Rotina;
        }

        public virtual String Rotina { get; set; }
        public virtual Boolean Acessar { get; set; }
        public virtual Boolean Alterar { get; set; }
        public virtual Boolean Incluir { get; set; }
        public virtual Boolean Excluir { get; set; }
        public virtual Boolean Liberar { get; set; }
        public virtual TipoRotinaEnum TipoRotina { get; set; }
        /// <summary>
        /// Setting Grupo does not add this entry to Grupo.Permissoes, so callers must keep both
        /// sides in step.
        /// </summary>
        public virtual GrupoUsuario Grupo { get; set; }
    }
}
