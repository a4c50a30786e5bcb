using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NHibernate;
using zalviBex.Modelos;
using zalviBex.Tests.Apoio;
using zalviBex.Util;

namespace zalviBex.Tests.Menu
{
    /// <summary>
    /// Runs the register and its main menu with the program's own code inside a PastaPrograma's
    /// AppDomain: start as Program.Main does, keys pressed on the program's forms, their fields
    /// filled and their dialogs answered (Dialogos); results read back in new sessions.
    /// </summary>
    public class Caixa : MarshalByRefObject
    {
        private readonly Dialogos dialogos = new Dialogos();

        /// <summary>Title and text of every dialog the program showed.</summary>
        public string[] Vistos => dialogos.Vistos.ToArray();

        /// <summary>
        /// As Program.Main: the configuration, the database (in data-center mode with the server
        /// and the sync), the operator, the register screen, and the shift opened in
        /// frmIniciarMovimento with the opening float.
        /// </summary>
        public int Abrir(string usuario, string troco)
        {
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-BR");
            Info.CarregarInformacoes();
            if (!Program.AbrirBanco())
                throw new InvalidOperationException(string.Join(" | ", Vistos));
            AppInfo.Funcionario = AppInfo.ConexaoLocal.Sessao.QueryOver<Correntista>().Where(c => c.Usuario == usuario).SingleOrDefault();
            new frmCaixa();
            dialogos.AoAbrir = f => { Preencher(f, "txtValorSuprimento", troco); Clicar(f, "btAbrirMovimento"); };
            if (!Program.AbrirMovimento())
                throw new InvalidOperationException(string.Join(" | ", Vistos));
            dialogos.AoAbrir = null;
            return AppInfo.Movimento.Id;
        }

        /// <summary>
        /// F12 on the register opens the main menu; there F6 (cash in) or F8 (cash out), the
        /// amount and history typed, and F5.
        /// </summary>
        public void Lancar(Keys tecla, string valor, string historico)
        {
            dialogos.AoAbrir = f =>
            {
                if (f is frmMenuPrincipal)
                    Tecla(f, tecla);
                else if (f is frmSuprimento || f is frmSangria)
                {
                    Preencher(f, "txtValor", valor);
                    Preencher(f, "txtHistorico", historico);
                    Tecla(f, Keys.F5);
                }
            };
            Menu();
        }

        /// <summary>Cash-in and cash-out rows of the database: kind, movement, amount, history.</summary>
        public string[] Lancamentos()
        {
            using (ISession sessao = AppInfo.ConexaoLocal.Factory.OpenSession())
                return sessao.QueryOver<Suprimento>().List().Select(s => Linha("Suprimento", s.Movimento.Id, s.Valor, s.Historico))
                    .Concat(sessao.QueryOver<Sangria>().List().Select(s => Linha("Sangria", s.Movimento.Id, s.Valor, s.Historico))).ToArray();
        }

        /// <summary>A product and a cash payment type in the local database (as the back office has them).</summary>
        public int Cadastrar(int produto, string codigoBarra, decimal preco)
        {
            ISession sessao = AppInfo.ConexaoLocal.Sessao;
            using (ITransaction transacao = sessao.BeginTransaction())
            {
                sessao.Save(new Produto { Id = produto, Descricao = "Cafe 500g", CodigoBarra = codigoBarra, ValorVenda = preco });
                var dinheiro = new Titulo { Descricao = "Dinheiro", TipoTitulo = Enums.TipoTituloEnum.Dinheiro, CodigoPDV = "1", PermitirPDV = true };
                sessao.Save(dinheiro);
                transacao.Commit();
                return dinheiro.Id;
            }
        }

        /// <summary>
        /// A sale on the register: opened, the item sold by its barcode, and finished with one
        /// payment as the payment screen hands it to frmCaixa.FinalizarVenda.
        /// </summary>
        public int Vender(string codigoBarra, decimal quantidade, int titulo, decimal valor, decimal troco)
        {
            frmCaixa caixa = frmCaixa.Instancia;
            caixa.IniciarVenda();
            // The receipt-roll line after the saved item stops on a hidden value (answered message).
            caixa.VenderItem(codigoBarra, 0, quantidade);
            var pagamento = new VendaPag { Titulo = AppInfo.ConexaoLocal.Sessao.Get<Titulo>(titulo), ValorInformado = valor,
                ValorPago = valor - troco, ValorTroco = troco, DataVencimento = DateTime.Today };
            if (!caixa.FinalizarVenda(new List<VendaPag> { pagamento }, false, true))
                throw new InvalidOperationException(string.Join(" | ", Vistos));
            return caixa.Venda.Id;
        }

        /// <summary>
        /// frmFechamentoCaixa (F7 on the menu) with F5: the movement closed and its movement
        /// report shown. Returns the closed movement, its MovimentoTitulo rows and the report.
        /// </summary>
        public string[] Fechar()
        {
            string relatorio = null;
            dialogos.AoAbrir = f =>
            {
                if (f is frmFechamentoCaixa)
                    Tecla(f, Keys.F5);
                else if (f.Controls.Count == 1 && f.Controls[0] is TextBox)
                    relatorio = f.Controls[0].Text;
            };
            using (var fechamento = new frmFechamentoCaixa())
                fechamento.ShowDialog();

            using (ISession sessao = AppInfo.ConexaoLocal.Factory.OpenSession())
            {
                Movimento m = sessao.Get<Movimento>(AppInfo.Movimento.Id);
                return new[]
                {
                    string.Format(CultureInfo.InvariantCulture, "{0} {1:yyyy-MM-dd} suprimento {2:0.00} sangria {3:0.00} entrada {4:0.00} saida {5:0.00} saldo {6:0.00}",
                        m.Status, m.DataFechamento, m.TotalSuprimento, m.TotalSangria, m.TotalEntrada, m.TotalSaida, m.Saldo),
                    string.Join("; ", m.Titulos.OrderBy(t => t.Id).Select(t => string.Format(CultureInfo.InvariantCulture, "{0} {1:0.00} {2:0.00}",
                        t.Titulo == null ? "-" : t.Titulo.Descricao, t.ValorEntrada, t.ValorSaida))),
                    relatorio,
                };
            }
        }

        /// <summary>
        /// Before the start in data-center mode, as the back office would: an operator and a cash
        /// payment type on the server (ids given by the server). Returns the operator's user name
        /// and the payment type's id.
        /// </summary>
        public string[] PrepararServidor()
        {
            Info.CarregarInformacoes();
            AppInfo.ConexaoServidor.InicializarConexao(true);
            AppInfo.ConexaoServidor.Factory.Update();
            var operador = new Correntista { Usuario = "op" + Guid.NewGuid().ToString("N").Substring(0, 12), Senha = "1234", RazaoSocial = "OPERADOR",
                Funcionario = true, Liberador = true, DataCadastro = DateTime.Today, DataNascimento = DateTime.Today };
            var dinheiro = new Titulo { Descricao = "Dinheiro", TipoTitulo = Enums.TipoTituloEnum.Dinheiro, CodigoPDV = "1", PermitirPDV = true };
            NoServidor(sessao => { sessao.Save(operador); sessao.Save(dinheiro); });
            return new[] { operador.Usuario, dinheiro.Id.ToString() };
        }

        /// <summary>
        /// A product with its unit and tax on the server; the product's id is free there. Returns
        /// the three ids.
        /// </summary>
        public int[] CadastrarNoServidor(decimal preco)
        {
            var unidade = new Unidade { Descricao = "Pacote", Sigla = "PCT" };
            var tributo = new Tributo { Descricao = "Tributado 18%", CST = "00", Aliquota = 18m };
            var produto = new Produto { Descricao = "Cafe 500g", ValorVenda = preco, Unidade = unidade, Tributo = tributo };
            NoServidor(sessao =>
            {
                sessao.Save(unidade);
                sessao.Save(tributo);
                produto.Id = 1000000 + unidade.Id;
                produto.CodigoBarra = "789" + produto.Id;
                sessao.Save(produto);
            });
            return new[] { produto.Id, unidade.Id, tributo.Id };
        }

        /// <summary>The product as the local database has it: description, price, unit, tax.</summary>
        public string ProdutoLocal(int id)
        {
            using (ISession sessao = AppInfo.ConexaoLocal.Factory.OpenSession())
            {
                Produto p = sessao.Get<Produto>(id);
                return p == null ? null : string.Format(CultureInfo.InvariantCulture, "{0} {1:0.00} | {2} {3} | {4} {5:0.00}",
                    p.Descricao, p.ValorVenda, p.Unidade.Id, p.Unidade.Sigla, p.Tributo.Id, p.Tributo.Aliquota);
            }
        }

        /// <summary>
        /// F10 on the menu: the connection checked, the sync screen with "Dados básicos" checked
        /// and started (its questions answered Yes).
        /// </summary>
        public void Sincronizar()
        {
            dialogos.Resposta = DialogResult.Yes;
            dialogos.AoAbrir = f =>
            {
                if (f is frmMenuPrincipal)
                    Tecla(f, Keys.F10);
                else if (f is frmSincronizacao)
                {
                    Campo<CheckedListBox>(f, "clbOpcoes").SetItemChecked(0, true);
                    Clicar(f, "btnIniciarSincronizacao");
                }
            };
            Menu();
            dialogos.Resposta = DialogResult.OK;
        }

        /// <summary>
        /// The server's rows for the open movement (found by its back-office code): the movement,
        /// its sales with items and payments; and the local sync flags.
        /// </summary>
        public string NoServidorMovimento()
        {
            string resultado = null;
            Movimento local;
            using (ISession sessao = AppInfo.ConexaoLocal.Factory.OpenSession())
            {
                local = sessao.Get<Movimento>(AppInfo.Movimento.Id);
                resultado = string.Format("local abertura {0} vendas {1}", local.SincronizadoAbertura,
                    string.Join(",", sessao.QueryOver<Venda>().List().Select(v => v.Sincronizado)));
            }
            NoServidor(sessao =>
            {
                IList<Movimento> movimentos = sessao.QueryOver<Movimento>().Where(m => m.CodigoRetaguarda == local.CodigoRetaguarda).List();
                resultado += string.Format(" | servidor movimentos {0} operador {1}", movimentos.Count, movimentos[0].Funcionario.Usuario);
                foreach (Venda v in sessao.QueryOver<Venda>().Where(v => v.Movimento == movimentos[0]).List())
                    resultado += string.Format(CultureInfo.InvariantCulture, " | venda {0} {1} itens {2} pagamentos {3}", v.Status, v.Sincronizado,
                        string.Join(",", v.Items.Select(i => string.Format(CultureInfo.InvariantCulture, "{0} {1:0.###}", i.Produto.Id, i.Quantidade))),
                        string.Join(",", v.Pagamentos.Select(p => string.Format(CultureInfo.InvariantCulture, "{0} {1:0.00}", p.Titulo.Id, p.ValorPago))));
            });
            return resultado;
        }

        /// <summary>
        /// frmParametros (offered at the register's start in the development environment): the
        /// scale port and speed and the preview option changed and saved; then frmNovoParametro
        /// (its "PAF-ECF e AAC..." button): the NF-e value and, on the Terminal tab, the terminal
        /// name, saved.
        /// </summary>
        public void Parametrizar(string porta, string velocidade, string terminal)
        {
            dialogos.AoAbrir = f =>
            {
                if (f is frmParametros)
                {
                    Preencher(f, "scalePortCombo", porta);
                    Preencher(f, "txtVelocidadeBalanca", velocidade);
                    Campo<CheckBox>(f, "chkVisualizarAntesImpressao").Checked = true;
                    Clicar(f, "saveButton");
                }
                else if (f is frmNovoParametro)
                {
                    Preencher(f, "editValor", "10");
                    Campo<TabControl>(f, "mainTabControl").SelectedTab = Campo<TabPage>(f, "tabTerminal");
                    Preencher(f, "txtTerminal", terminal);
                    Clicar(f, "btnSalvar");
                }
            };
            using (var parametros = new frmParametros())
                parametros.ShowDialog();
            using (var novo = new frmNovoParametro())
                novo.ShowDialog();
        }

        /// <summary>
        /// The configuration as a new start reads it: a new connection to the local database and
        /// Program.CarregarConfiguracao.
        /// </summary>
        public string ConfiguracaoNovaSessao()
        {
            AppInfo.ConexaoLocal.InicializarConexao(true);
            Program.CarregarConfiguracao();
            Configuracao c = AppInfo.Configuracao;
            return string.Join("|", c.PortaBalanca, c.VelocidadeBalanca, c.VisualizarAntesImpressao, c.Terminal);
        }

        /// <summary>The form's 17 PAF-ECF flag check boxes, in the order they are shown.</summary>
        private static readonly string[] FlagsPAF =
        {
            "chkRealizaDAVNaoFiscal", "chkRealizaDAVECF", "chkRealizaPreVenda", "chkCadastroPlacaBomba", "chkBarSimiliarECFComum",
            "chkAcumulaVolumeDiario", "chkImpedeVendaVlrZero", "chkArmazenaEncerranteIniFinal", "chkRealizaDAVOS", "chkUsaImpressoraNaoFiscal",
            "chkDAVDiscrFormula", "chkDAVConfAnexoII", "chkBarSimiliarECFRestaurante", "chkIndiceTecnicoProd", "chkIntegradoComBombas",
            "chkBarSimiliarBalanca", "chkRealizaLancamentoMesa"
        };

        /// <summary>
        /// frmNovoParametro saved with the given AAC identification and the 17 PAF-ECF flags
        /// (FlagsPAF, in the order of the form's check boxes); then opened again. Returns what the
        /// new form shows.
        /// </summary>
        public string Aac(string laudo, string nome, string versaoER, bool[] marcas)
        {
            dialogos.AoAbrir = f =>
            {
                Preencher(f, "editValor", "10");
                Preencher(f, "txtNumeroLaudo", laudo);
                Preencher(f, "txtNomePAF", nome);
                Preencher(f, "txtVersaoER", versaoER);
                for (int i = 0; i < marcas.Length; i++)
                    Campo<CheckBox>(f, FlagsPAF[i]).Checked = marcas[i];
                Clicar(f, "btnSalvar");
            };
            using (var novo = new frmNovoParametro())
                novo.ShowDialog();

            string lido = null;
            dialogos.AoAbrir = f => lido = string.Join("|", Campo<Control>(f, "txtNumeroLaudo").Text, Campo<Control>(f, "txtNomePAF").Text,
                Campo<Control>(f, "txtVersaoER").Text, string.Concat(FlagsPAF.Select(n => Campo<CheckBox>(f, n).Checked ? "1" : "0")));
            using (var novo = new frmNovoParametro())
                novo.ShowDialog();
            return lido;
        }

        private void Menu()
        {
            using (var menu = new frmMenuPrincipal())
                menu.ShowDialog();
            dialogos.AoAbrir = null;
        }

        private static void NoServidor(Action<ISession> acao)
        {
            using (ISession sessao = AppInfo.ConexaoServidor.Factory.OpenSession(true))
            using (ITransaction transacao = sessao.BeginTransaction())
            {
                acao(sessao);
                transacao.Commit();
            }
        }

        private static string Linha(string tipo, int movimento, decimal valor, string historico)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2:0.00} {3}", tipo, movimento == AppInfo.Movimento.Id ? "aberto" : "outro", valor, historico);
        }

        private static T Campo<T>(Form form, string nome) where T : class
        {
            return form.GetType().GetField(nome, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form) as T;
        }

        private static void Preencher(Form form, string campo, string texto)
        {
            Campo<Control>(form, campo).Text = texto;
        }

        private static void Clicar(Form form, string botao)
        {
            Campo<Button>(form, botao).PerformClick();
        }

        /// <summary>A key pressed on the form (its KeyDown handlers, as with KeyPreview).</summary>
        private static void Tecla(Form form, Keys tecla)
        {
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { new KeyEventArgs(tecla) });
        }
    }
}
