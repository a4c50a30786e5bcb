/*
 * Names a user group and holds its GrupoUsuarioPermissao list, which the constructor starts empty
 * so new groups can add permissions directly.
 */
using System;
using System.Collections.Generic;

namespace zalviBex.Modelos
{
    public class GrupoUsuario : ModeloSincronizacao
    {
        public GrupoUsuario()
        {
            Permissoes = new List<GrupoUsuarioPermissao>();
        }

        public virtual String Descricao { get; set; }
        public virtual IList<GrupoUsuarioPermissao> Permissoes { get; set; }
    }
}
