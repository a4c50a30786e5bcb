using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using NHibernate;
using zalviBex.Enums;
using zalviBex.Modelos;
using zalviBex.Tests.Apoio;
using zalviBex.Util;

namespace zalviBex.Tests.Inicio
{
    /// <summary>
    /// Runs the program's start (Program.Main) inside a PastaPrograma's AppDomain on an STA thread,
    /// answering its dialogs as the operator would: login and password in frmPermissaoAcesso, the
    /// opening float in frmIniciarMovimento, OK to any message (then giving up the login); the
    /// program's loop is ended once the register screen is up.
    /// </summary>
    public class Abertura : MarshalByRefObject
    {
        public Dictionary<string, string> Iniciar(string usuario, string senha, string troco)
        {
            var resultado = new Dictionary<string, string>();
            string erro = null;
            var thread = new Thread(() =>
            {
                try
                {
                    // No default answer: Responder clicks the forms' own buttons after filling them.
                    using (var dialogos = new Dialogos(DialogResult.None))
                    {
                        dialogos.AoAbrir = form => Responder(form, usuario, senha, troco);
                        // The register screen is ready once the program's loop is idle with it
                        // shown (its Load has run); the loop is then ended, closing it.
                        EventHandler pronto = (s, e) =>
                        {
                            frmCaixa caixa = frmCaixa.Instancia;
                            if (caixa == null || !caixa.Visible || resultado.ContainsKey("Caixa"))
                                return;
                            resultado["Caixa"] = Campo<Label>(caixa, "lblFuncionario").Text;
                            Application.ExitThread();
                        };
                        Application.Idle += pronto;
                        Program.Main();
                        Application.Idle -= pronto;
                        resultado["Dialogos"] = string.Join(" | ", dialogos.Vistos);
                    }
                }
                catch (Exception ex)
                {
                    erro = ex.ToString();
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            if (!thread.Join(TimeSpan.FromSeconds(90)))
                throw new TimeoutException("The start did not finish.");
            if (erro != null)
                throw new InvalidOperationException(erro);

            resultado["Funcionario"] = AppInfo.Funcionario == null ? "" : AppInfo.Funcionario.Usuario;
            resultado["Movimento"] = AppInfo.Movimento == null ? "" : string.Format(CultureInfo.InvariantCulture, "{0} {1} {2:0.00}",
                AppInfo.Movimento.Id, AppInfo.Movimento.Status, AppInfo.Movimento.ValorAbertura);
            ISession sessao = AppInfo.ConexaoLocal.Sessao;
            resultado["Configuracoes"] = sessao.QueryOver<Configuracao>().RowCount().ToString();
            resultado["Usuarios"] = Usuarios(sessao);
            resultado["Movimentos"] = sessao.QueryOver<Movimento>().RowCount().ToString();
            resultado["Suprimentos"] = string.Join(" ", sessao.QueryOver<Suprimento>().List().Select(s => s.Valor.ToString("0.00", CultureInfo.InvariantCulture)));
            return resultado;
        }

        /// <summary>
        /// Opens the database as the start does (schema, Configuracao, first operator) and leaves a
        /// shift in it, of the first operator or of another user, with the given status.
        /// </summary>
        public int DeixarMovimento(bool doOperador, StatusMovimentoEnum status)
        {
            Info.CarregarInformacoes();
            Program.AbrirBanco();
            ISession sessao = AppInfo.ConexaoLocal.Sessao;
            using (ITransaction transacao = sessao.BeginTransaction())
            {
                Correntista dono = sessao.QueryOver<Correntista>().Where(c => c.Usuario == "caixa").SingleOrDefault();
                if (!doOperador)
                {
                    dono = new Correntista { Usuario = "outro", Senha = "1", RazaoSocial = "OUTRO", Funcionario = true, DataCadastro = DateTime.Today };
                    sessao.Save(dono);
                }
                var movimento = new Movimento { Funcionario = dono, Status = status, DataAbertura = DateTime.Today, HoraAbertura = "08:00:00", ValorAbertura = 80m };
                sessao.Save(movimento);
                transacao.Commit();
                return movimento.Id;
            }
        }

        /// <summary>
        /// Creates the schema, saves a user (as one synced from the server would be), then loads the
        /// configuration twice, as two starts do; returns the Configuracao count and the users.
        /// </summary>
        public string CarregarConfiguracaoComUsuario()
        {
            Info.CarregarInformacoes();
            AppInfo.ConexaoLocal.InicializarConexao(true);
            AppInfo.ConexaoLocal.Factory.Update();
            ISession sessao = AppInfo.ConexaoLocal.Sessao;
            using (ITransaction transacao = sessao.BeginTransaction())
            {
                sessao.Save(new Correntista { Usuario = "gerente", Senha = "4321", RazaoSocial = "GERENTE", Funcionario = true, DataCadastro = DateTime.Today });
                transacao.Commit();
            }
            Program.CarregarConfiguracao();
            Program.CarregarConfiguracao();
            return sessao.QueryOver<Configuracao>().RowCount() + " " + Usuarios(sessao);
        }

        /// <summary>
        /// In data-center mode: puts a product on the server only, opens the databases as the start
        /// does, and tells whether the product reached the local database.
        /// </summary>
        public string AbrirBancoCentroDados()
        {
            Info.CarregarInformacoes();
            DadosConexao servidor = AppInfo.ConexaoServidor;
            servidor.InicializarConexao(true);
            servidor.Factory.Update();
            var produto = new Produto { Id = new Random().Next(700000, 800000), Descricao = "INICIO " + Guid.NewGuid().ToString("N").Substring(0, 8), ValorVenda = 3m };
            Gravar(servidor, s => s.Save(produto, produto.Id));
            bool aberto = Program.AbrirBanco();
            using (ISession local = AppInfo.ConexaoLocal.Factory.OpenSession(true))
                return aberto + " " + (local.Get<Produto>(produto.Id)?.Descricao == produto.Descricao);
        }

        private static void Gravar(DadosConexao dados, Action<ISession> acao)
        {
            using (ISession sessao = dados.Factory.OpenSession(true))
            using (ITransaction transacao = sessao.BeginTransaction())
            {
                acao(sessao);
                transacao.Commit();
            }
        }

        private static string Usuarios(ISession sessao)
        {
            return string.Join(" ", sessao.QueryOver<Correntista>().Where(c => c.Usuario != null).List().Select(c => c.Usuario + "/" + c.Senha));
        }

        private static void Responder(Form form, string usuario, string senha, string troco)
        {
            if (form is frmPermissaoAcesso)
            {
                Campo<TextEdit>(form, "txtUsuario").Text = usuario;
                Campo<TextEdit>(form, "txtSenha").Text = senha;
                form.BeginInvoke((Action)Campo<SimpleButton>(form, "btnOk").PerformClick);
            }
            else if (form is frmIniciarMovimento)
            {
                Campo<TextEdit>(form, "txtValorSuprimento").Text = troco;
                form.BeginInvoke((Action)Campo<SimpleButton>(form, "btAbrirMovimento").PerformClick);
            }
            else
            {
                form.DialogResult = DialogResult.OK;
                foreach (Form entrada in Application.OpenForms.OfType<frmPermissaoAcesso>().ToList())
                    entrada.BeginInvoke((Action)(() => entrada.DialogResult = DialogResult.Cancel));
            }
        }

        private static T Campo<T>(object objeto, string nome)
        {
            return (T)objeto.GetType().GetField(nome, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(objeto);
        }
    }
}
