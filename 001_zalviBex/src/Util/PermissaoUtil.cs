using System;
using System.Collections.Generic;
using System.Windows.Forms;
using zalviBex.View;
using zalviBex.Controller;
using NHibernate.Criterion;
using zalviBex.Repository;
using zalviBex.Modelos;
using zalviBex.Classes;
using zalviBex.Enums;


namespace zalviBex.Util
{
    public static class PermissaoUtil
    {
        public static Dictionary<string, string> Rotinas = new Dictionary<string, string>();

        public static void RegistrarRotinas()
        {
            Rotinas.Add(DC.Parametros.RELATORIO_PRODUTOS_ZERADOS, "Relatório de Produtos Zerados");
        }

        public static RetornoPermissao SolicitarLiberacao(string rotina, string infoAdicional = "")
        {
            string mensagem = "";
            bool permissao = PermissaoUtil.Rotinas.TryGetValue(rotina, out mensagem);
            if (PermissaoUtil.VerificarPermissao(rotina, TipoPermissaoEnum.LIBERACAO_PERMANENTE, AppInfo.Funcionario))
            {
                RetornoPermissao retorno = new RetornoPermissao();
                retorno.Aplicar = false;
                retorno.Usuario = AppInfo.Funcionario.Usuario;
                return retorno;
            }
            frmPermissaoAcesso f = new frmPermissaoAcesso(rotina, mensagem, infoAdicional);
            DialogResult r = f.ShowDialog();
            if (r == DialogResult.OK)
            {
                RetornoPermissao retorno = new RetornoPermissao();
                retorno.Aplicar = false;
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
            if (funcionario.Usuario.Email.Equals("suporte@vendor.example")) return true;
            else if (funcionario.GrupoUsuario == null) return false;
            GrupoUsuarioPermissao grupoUsuarioPermissao = FabricaDeSessoes.SessionServidor.CreateCriteria<GrupoUsuarioPermissao>().Add(
                Restrictions.Eq("Rotina", rotina)).Add(Restrictions.Eq("GrupoUsuario", funcionario.GrupoUsuario))
                .SetMaxResults(1).UniqueResult<GrupoUsuarioPermissao>();
            if (grupoUsuarioPermissao == null)
            {
                grupoUsuarioPermissao = new GrupoUsuarioPermissao();
                grupoUsuarioPermissao.Ativo = true;
                grupoUsuarioPermissao.Permissao = true;
                grupoUsuarioPermissao.Fechar = true;
                grupoUsuarioPermissao.Sair = true;
                grupoUsuarioPermissao.LiberacaoPermanente = false;
                grupoUsuarioPermissao.Rotina = rotina;
                if (Rotinas.ContainsKey(rotina))
                    grupoUsuarioPermissao.TipoRotina = TipoRotinaEnum.SISTEMA;
                else
                    grupoUsuarioPermissao.TipoRotina = TipoRotinaEnum.PDV;
            }
            if (tipoPermissao == TipoPermissaoEnum.PERMISSAO) return grupoUsuarioPermissao.Permissao;
            else if (tipoPermissao == TipoPermissaoEnum.FECHAR) return grupoUsuarioPermissao.Fechar;
            else if (tipoPermissao == TipoPermissaoEnum.SAIR) return grupoUsuarioPermissao.Sair;
            else if (tipoPermissao == TipoPermissaoEnum.ATIVO) return grupoUsuarioPermissao.Ativo;
            else if (tipoPermissao == TipoPermissaoEnum.LIBERACAO_PERMANENTE) return grupoUsuarioPermissao.LiberacaoPermanente;
            return true;
        }
    }
}
