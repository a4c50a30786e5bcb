using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using log4net.Config;
using NHibernate;
using NHibernate.Criterion;
using zalviBex.Enums;
using zalviBex.Modelos;
using zalviBex.Util;

namespace zalviBex
{
    /// <summary>
    /// Início do PDV: configuração, banco, operador, movimento e a tela de venda.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-BR");
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            XmlConfigurator.Configure(new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log4net.config")));
            Info.CarregarInformacoes();

            Splash.ExibirPainel("Abrindo o banco de dados...");
            bool aberto = AbrirBanco();
            Splash.FecharPainel();
            if (!aberto)
                return;

            PermissaoUtil.RegistrarRotinas();

            using (frmPermissaoAcesso entrada = new frmPermissaoAcesso())
            {
                if (entrada.ShowDialog() != DialogResult.OK)
                    return;
                AppInfo.Funcionario = entrada.Funcionario;
            }

            // The register screen is built first, with its emitter, so that the opening float of
            // a new shift reaches the emitter.
            frmCaixa caixa = new frmCaixa();
            if (AbrirMovimento())
                Application.Run(caixa);
        }

        /// <summary>
        /// Abre o banco local (e o do centro de dados, nesse modo, sincronizando com ele), cria ou
        /// atualiza as tabelas e carrega a configuração. False, com a mensagem, quando falha.
        /// </summary>
        public static bool AbrirBanco()
        {
            try
            {
                AppInfo.ConexaoLocal.InicializarConexao(true);
                AppInfo.ConexaoLocal.Factory.Update();

                if (Info.ModoTrabalho == ModoTrabalhoEnum.Servidor)
                {
                    Splasher.Status = "Conectando ao centro de dados...";
                    AppInfo.ConexaoServidor.InicializarConexao(true);
                    AppInfo.ConexaoServidor.Factory.Update();
                    if (!SincronizacaoUtil.SincronizarDados())
                    {
                        MessageBox.Show("Não foi possível sincronizar com o centro de dados; o erro está no log.", AppInfo.MsgPDV, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }

                Splasher.Status = "Carregando a configuração...";
                CarregarConfiguracao();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Não foi possível abrir o banco de dados.\r\n" + (ex.InnerException ?? ex).Message, AppInfo.MsgPDV, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Carrega a configuração do terminal em AppInfo.Configuracao. Num banco novo grava a
        /// configuração padrão (a que Configuracao lê de OpcoesCaixa.Config ao ser criada) e,
        /// sem nenhum usuário, o primeiro operador, liberador, com OperadorUsuario e
        /// OperadorSenha de OpcoesCaixa.Config.
        /// </summary>
        public static void CarregarConfiguracao()
        {
            ISession sessao = AppInfo.ConexaoLocal.Sessao;
            using (ITransaction transacao = sessao.BeginTransaction())
            {
                AppInfo.Configuracao = sessao.QueryOver<Configuracao>().Take(1).SingleOrDefault();
                if (AppInfo.Configuracao == null)
                {
                    AppInfo.Configuracao = new Configuracao();
                    sessao.Save(AppInfo.Configuracao);
                }

                string usuario = Convert.ToString(Modulo.BuscarSoft("OperadorUsuario"));
                if (usuario != "" && sessao.QueryOver<Correntista>().Where(c => c.Usuario != null).RowCount() == 0)
                {
                    Correntista operador = new Correntista();
                    operador.Usuario = usuario;
                    operador.Senha = Convert.ToString(Modulo.BuscarSoft("OperadorSenha"));
                    operador.RazaoSocial = usuario.ToUpper();
                    operador.Funcionario = true;
                    operador.Liberador = true;
                    operador.DataCadastro = DateTime.Today;
                    sessao.Save(operador);
                }

                transacao.Commit();
            }
        }

        /// <summary>
        /// Retoma o movimento aberto do operador ou abre um novo com o troco inicial
        /// (frmIniciarMovimento). False quando o operador desiste.
        /// </summary>
        public static bool AbrirMovimento()
        {
            AppInfo.Movimento = AppInfo.ConexaoLocal.Sessao.CreateCriteria<Movimento>()
                .Add(Restrictions.Eq("Funcionario", AppInfo.Funcionario))
                .Add(Restrictions.Eq("Status", StatusMovimentoEnum.Aberto))
                .AddOrder(Order.Desc("Id"))
                .SetMaxResults(1)
                .UniqueResult<Movimento>();

            if (AppInfo.Movimento != null)
                return true;

            using (frmIniciarMovimento movimento = new frmIniciarMovimento())
                return movimento.ShowDialog() == DialogResult.OK;
        }
    }
}
