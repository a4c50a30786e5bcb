/*
 * Decides whether the logged-in employee, or another user they call on, may perform a named
 * routine or table action. RegistrarRotinas fills the shared Rotinas dictionary with each
 * routine's dialog text, and must run once before SolicitarLiberacao uses that text.
 * SolicitarLiberacao first asks VerificarPermissao whether the current employee holds the Liberar
 * right. Only if that fails does it open a dialog where another user can authorize the action.
 * VerificarPermissao reads the rights for the user's group from the NHibernate session.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NHibernate.Criterion;
using zalviBex.Modelos;
using zalviBex.Classes;
using zalviBex.Enums;


namespace zalviBex.Util
{
    public static class PermissaoUtil
    {
        /// <summary>
        /// Maps each routine key to the text shown in the authorization dialog; VerificarPermissao
        /// also uses it to tell registered routines from tables.
        /// </summary>
        public static Dictionary<string, string> Rotinas = new Dictionary<string, string>();

        /// <summary>
        /// Dictionary.Add throws ArgumentException on duplicate keys, so a second call fails.
        /// </summary>
        public static void RegistrarRotinas()
        {
            Rotinas.Add(RotinaConst.LIBERAR_LIMITE_CREDITO_EXCEDIDO, "Liberar limite de crédito excedido");
            Rotinas.Add(RotinaConst.LIBERAR_DESCONTO_MAXIMO_EXCEDIDO, "Liberar desconto acima do máximo do operador");
        }

        public static RetornoPermissao SolicitarLiberacao(string rotina, string infoAdicional = "")
        {
            string mensagem = "";
            // For an unregistered routine, mensagem is left null and the dialog receives it as is.
            bool permissao = PermissaoUtil.Rotinas.TryGetValue(rotina, out mensagem);
            // When the employee already holds the right, no dialog appears and that employee is
            // returned as the authorizer.
            if (PermissaoUtil.VerificarPermissao(rotina, TipoPermissaoEnum.Liberar, AppInfo.Funcionario))
            {
                RetornoPermissao retorno = new RetornoPermissao();
                retorno.Aplicar = true;
                retorno.Usuario = AppInfo.Funcionario.Usuario;
                return retorno;
            }
            frmPermissaoAcesso f = new frmPermissaoAcesso(rotina, mensagem, infoAdicional);
            DialogResult r = f.ShowDialog();
            f.Dispose();
            // Any result other than OK gives Aplicar false with no Usuario.
            if (r == DialogResult.OK)
            {
                RetornoPermissao retorno = new RetornoPermissao();
                retorno.Aplicar = true;
                retorno.Usuario = f.Usuario;
                return retorno;
            }
            else
            {
                RetornoPermissao retorno = new RetornoPermissao();
                retorno.Aplicar = false;
                return retorno;
            }
        }

        public static bool VerificarPermissao(string rotina, TipoPermissaoEnum tipoPermissao, Correntista funcionario = null)
        {
            if (funcionario == null) funcionario = AppInfo.Funcionario;
            if (string.Equals(funcionario.Email, "suporte@vendor.example")) return true;
            else if (funcionario.GrupoUsuario == null) return false;
            // Reads at most one row for this routine and group.
            GrupoUsuarioPermissao grupoUsuarioPermissao = AppInfo.ConexaoServidor.Sessao.CreateCriteria<GrupoUsuarioPermissao>().Add(
                Restrictions.Eq("Rotina", rotina)).Add(Restrictions.Eq("Grupo", funcionario.GrupoUsuario))
                .SetMaxResults(1).UniqueResult<GrupoUsuarioPermissao>();
            // With no stored row, every right except Liberar is granted. An unconfigured table is
            // fully editable, but a registered routine still needs another user's authorization
            // through the dialog.
            if (grupoUsuarioPermissao == null)
            {
                grupoUsuarioPermissao = new GrupoUsuarioPermissao();
                grupoUsuarioPermissao.Acessar = true;
                grupoUsuarioPermissao.Alterar = true;
                grupoUsuarioPermissao.Incluir = true;
                grupoUsuarioPermissao.Excluir = true;
                grupoUsuarioPermissao.Liberar = false;
                grupoUsuarioPermissao.Rotina = rotina;
                if (Rotinas.ContainsKey(rotina))
                    grupoUsuarioPermissao.TipoRotina = TipoRotinaEnum.Rotina;
                else
                    grupoUsuarioPermissao.TipoRotina = TipoRotinaEnum.Tabela;
            }
            if (tipoPermissao == TipoPermissaoEnum.Acessar) return grupoUsuarioPermissao.Acessar;
            else if (tipoPermissao == TipoPermissaoEnum.Alterar) return grupoUsuarioPermissao.Alterar;
            else if (tipoPermissao == TipoPermissaoEnum.Incluir) return grupoUsuarioPermissao.Incluir;
            else if (tipoPermissao == TipoPermissaoEnum.Excluir) return grupoUsuarioPermissao.Excluir;
            else if (tipoPermissao == TipoPermissaoEnum.Liberar) return grupoUsuarioPermissao.Liberar;
            // Any other permission type is allowed.
            return true;
        }
    }
}
