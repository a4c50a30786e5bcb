using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ACBrFramework.TEFD;
using NHibernate;
using zalviBex.Enums;
using zalviBex.Modelos;
using zalviBex.Tests.Apoio;
using zalviBex.Util;

namespace zalviBex.Tests.Vendas
{
    /// <summary>
    /// Runs the register screen (frmCaixa) and its dialogs inside a PastaPrograma's AppDomain, on
    /// an STA thread, over a test database holding products, payment titles, a payment plan, a
    /// customer and an open shift. Keys reach the forms through their own KeyDown/KeyPress
    /// handlers; the modal dialogs are answered by Dialogos. Each call returns what the database
    /// holds afterwards.
    /// </summary>
    public class Caixa : MarshalByRefObject
    {
        private const BindingFlags Privado = BindingFlags.Instance | BindingFlags.NonPublic;

        private Dialogos dialogos;
        private frmCaixa caixa;
        private Correntista cliente;
        private Exception erroNoDialogo;

        private static ISession Sessao => AppInfo.ConexaoLocal.Sessao;

        /// <summary>The terminal is PAF-ECF with no printer chosen when the register screen is created.</summary>
        public bool EcfSemImpressora { get; set; }

        /// <summary>Sells what is typed on the register ("3*2") and presses Enter.</summary>
        public string VenderPorTeclas(string teclas)
        {
            return NaTela(false, () =>
            {
                Digitar(caixa, teclas);
                Tecla(caixa, Keys.Enter);
                return Vendas();
            });
        }

        /// <summary>Opens a sale and sells one unit of the code, as the screen's item sale does.</summary>
        public string VenderCodigo(string codigo)
        {
            return NaTela(false, () =>
            {
                dialogos.Resposta = DialogResult.Cancel;
                caixa.IniciarVenda();
                caixa.VenderItem(codigo, 0, 1);
                return Vendas();
            });
        }

        /// <summary>An unknown code opens the product search, where the filter is typed and the row picked.</summary>
        public string PesquisarProduto(string filtro)
        {
            return NaTela(false, () =>
            {
                Conduzir(f =>
                {
                    Digitar(f, filtro);
                    Tecla(f, Keys.Enter);
                    Tecla((Control)Campo(f, "gcProduto"), Keys.Enter);
                }, typeof(frmProdutos));
                Digitar(caixa, "2*999");
                Tecla(caixa, Keys.Enter);
                return Vendas();
            });
        }

        /// <summary>Sells two items, then cancels the first through F6 and frmCancelarItem.</summary>
        public string CancelarItem()
        {
            return NaTela(false, () =>
            {
                Vender("1*1", "1*2");
                dialogos.Resposta = DialogResult.Yes;
                Conduzir(f =>
                {
                    ((Control)Campo(f, "txtNumeroItem")).Text = "1";
                    Tecla(f, Keys.F2);
                }, typeof(frmCancelarItem));
                Tecla(caixa, Keys.F6);
                return Vendas() + " / " + caixa.Venda.ValorLiquido.ToString("0.00", CultureInfo.InvariantCulture);
            });
        }

        /// <summary>Sells an item and cancels the sale with F7 (answered Yes).</summary>
        public string CancelarVenda()
        {
            return NaTela(false, () =>
            {
                Vender("1*1");
                dialogos.Resposta = DialogResult.Yes;
                Tecla(caixa, Keys.F7);
                return Vendas() + " / " + (caixa.Venda == null) + " " + ((Control)Campo(caixa, "lblCaption")).Text;
            });
        }

        /// <summary>
        /// Gives a discount (or, after F1, a surcharge) of the percentage on a sale of 100.00
        /// through F3 (the operator's maximum is 10%); above it, the release is asked and, with
        /// liberar, granted by a user allowed to release it.
        /// </summary>
        public string Desconto(string percentual, bool liberar, bool acrescimo)
        {
            return NaTela(false, () =>
            {
                Vender("4*1");
                dialogos.Resposta = DialogResult.Cancel;
                Conduzir(f =>
                {
                    if (f is frmDescontoAcrescimo)
                    {
                        ((Control)Campo(f, "txtAcrescimo")).Text = percentual;
                        if (acrescimo) Tecla(f, Keys.F1);
                        Tecla(f, Keys.Enter);
                    }
                    else if (liberar)
                        Liberar(f);
                }, typeof(frmDescontoAcrescimo), typeof(frmPermissaoAcesso));
                Tecla(caixa, Keys.F3);
                return string.Format(CultureInfo.InvariantCulture, "{0:0.00} {1:0.00} {2:0.00}", caixa.Venda.ValorDesconto, caixa.Venda.ValorAcrescimo, caixa.Venda.ValorLiquido);
            });
        }

        /// <summary>Identifies the customer with F2: the name typed, Enter searches, Enter picks (answered Yes).</summary>
        public string IdentificarCliente(string busca)
        {
            return NaTela(false, () =>
            {
                dialogos.Resposta = DialogResult.Yes;
                Conduzir(f =>
                {
                    Digitar(f, busca);
                    Tecla(f, Keys.Enter);
                    Tecla(f, Keys.Enter);
                }, typeof(frmClientes));
                Tecla(caixa, Keys.F2);
                return Vendas();
            });
        }

        /// <summary>
        /// Sells 1 x 25.00 and 1 x 8.50 and pays with F5: each "code=amount" is typed on
        /// frmFechamentoVenda; then the sale is finished with the screen's payments, as the screen
        /// does once the balance is paid. The receipt texts shown for printing follow the sale.
        /// </summary>
        public string Pagar(bool nfce, params string[] pagamentos)
        {
            return NaTela(false, () =>
            {
                if (nfce) AppInfo.Configuracao.ModoTrabalhoFiscal = ModoTrabalhoFiscalEnum.NFCE;
                Vender("1*1", "1*2");
                dialogos.Resposta = DialogResult.OK;
                Conduzir(f =>
                {
                    foreach (string pagamento in pagamentos)
                        Pagamento(f, pagamento);
                    if (caixa.FinalizarVenda((List<VendaPag>)Campo(f, "parcelas"), true, true))
                        f.DialogResult = DialogResult.OK;
                }, typeof(frmFechamentoVenda));
                int vistos = dialogos.Vistos.Count;
                Tecla(caixa, Keys.F5);
                return Vendas() + string.Concat(dialogos.Vistos.Skip(vistos).Where(v => v.Contains("COMPROVANTE")).Select(v => " / " + v.Replace("\n", " ")));
            });
        }

        /// <summary>
        /// Types one "code=amount" payment on frmFechamentoVenda and tells how many payments the
        /// screen holds and how many messages it showed.
        /// </summary>
        public string PagamentoRecusado(string pagamento)
        {
            return NaTela(false, () =>
            {
                Vender("1*1");
                dialogos.Resposta = DialogResult.OK;
                string resultado = null;
                Conduzir(f =>
                {
                    int vistos = dialogos.Vistos.Count;
                    Pagamento(f, pagamento);
                    resultado = ((List<VendaPag>)Campo(f, "parcelas")).Count + " " + (dialogos.Vistos.Count - vistos);
                }, typeof(frmFechamentoVenda));
                Tecla(caixa, Keys.F5);
                return resultado;
            });
        }

        /// <summary>
        /// Sells 100.00 to the customer on credit through F5, an optional down payment
        /// ("code=amount"), the credit title ("3") and frmPrazo (plan 3 x 30 days: Next, Finish).
        /// In data-center mode the limit is checked against the server's balance of 50.00;
        /// continuing (Yes) asks for a release, granted with liberar. Returns the payments saved
        /// and frmPrazo's result.
        /// </summary>
        public string VenderAPrazo(bool servidor, bool liberar, string entrada)
        {
            return NaTela(servidor, () =>
            {
                caixa.IniciarVenda(cliente);
                Vender("4*1");
                DialogResult prazo = DialogResult.None;
                dialogos.Resposta = DialogResult.Yes;
                Conduzir(f =>
                {
                    if (f is frmFechamentoVenda)
                    {
                        if (entrada != null) Pagamento(f, entrada);
                        Digitar(f, "3");
                        Tecla(f, Keys.Enter);
                    }
                    else if (f is frmPrazo)
                    {
                        Clicar(f, "Avançar >");
                        Clicar(f, "Concluir");
                        prazo = f.DialogResult;
                    }
                    else if (liberar)
                        Liberar(f);
                    else
                        f.DialogResult = DialogResult.Cancel;
                }, typeof(frmFechamentoVenda), typeof(frmPrazo), typeof(frmPermissaoAcesso));
                Tecla(caixa, Keys.F5);
                using (ISession s = AppInfo.ConexaoLocal.Factory.OpenSession(true))
                    return string.Join("; ", s.QueryOver<VendaPag>().List().OrderBy(p => p.DataVencimento).Select(Descrever)) + " / " + prazo;
            });
        }

        #region Bobina da tela

        /// <summary>
        /// Sells 1 x 25.00 and pays it in cash through F5 (finished as Pagar does); the payment's
        /// row shown on the screen's receipt roll, and whether it was disposed when the screen
        /// cleared the roll for the next sale.
        /// </summary>
        public string LinhasDaBobinaAposPagar()
        {
            return NaTela(false, () =>
            {
                Vender("1*1");
                var linhas = new List<Control>();
                dialogos.Resposta = DialogResult.OK;
                Conduzir(f =>
                {
                    Pagamento(f, "1=25");
                    if (caixa.FinalizarVenda((List<VendaPag>)Campo(f, "parcelas"), true, true))
                        f.DialogResult = DialogResult.OK;
                    linhas.AddRange(((Control)Campo(Campo(caixa, "receiptRollControl"), "FlowPanel")).Controls.Cast<Control>());
                }, typeof(frmFechamentoVenda));
                Tecla(caixa, Keys.F5);
                return linhas.Count + " " + linhas.Count(l => l.IsDisposed);
            });
        }

        #endregion

        #region Preparação

        private string NaTela(bool servidor, Func<string> trabalho)
        {
            string resultado = null;
            Exception erro = null;
            var tela = new Thread(() =>
            {
                try
                {
                    Preparar(servidor);
                    resultado = trabalho();
                    if (erroNoDialogo != null)
                        throw erroNoDialogo;
                }
                catch (Exception ex)
                {
                    erro = ex;
                }
                finally
                {
                    dialogos?.Dispose();
                }
            });
            tela.SetApartmentState(ApartmentState.STA);
            tela.Start();
            tela.Join();
            if (erro != null)
                throw new InvalidOperationException(erro.ToString());
            return resultado;
        }

        private void Preparar(bool servidor)
        {
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-BR");
            Info.CarregarInformacoes();
            AppInfo.ConexaoLocal.InicializarConexao(true);
            AppInfo.ConexaoLocal.Factory.Update();
            Program.CarregarConfiguracao();
            PermissaoUtil.RegistrarRotinas();

            using (ITransaction transacao = Sessao.BeginTransaction())
            {
                var arroz = new Produto { Id = 1, Descricao = "ARROZ 5KG", CodigoBarra = "7891234567895", ValorVenda = 25m };
                var feijao = new Produto { Id = 2, Descricao = "FEIJAO 1KG", CodigoBarra = "7890000000024", ValorVenda = 8.5m };
                feijao = (Produto)Sessao.Merge(feijao);
                Sessao.Merge(arroz);
                Sessao.Merge(new Produto { Id = 3, Descricao = "BRINDE", CodigoBarra = "7890000000031", ValorVenda = 0m });
                Sessao.Save(new ProdutoReferencia { CodigoBarra = "17890000000021", Produto = feijao });
                Sessao.Save(new Titulo { Descricao = "DINHEIRO", TipoTitulo = TipoTituloEnum.Dinheiro, CodigoPDV = "1", PermitirPDV = true, DescricaoECF = "01" });
                Sessao.Save(new Titulo { Descricao = "CARTAO TEF", TipoTitulo = TipoTituloEnum.Cartao, CodigoPDV = "2", PermitirPDV = true, DescricaoECF = "02", GerenciadorTEF = TefTipo.gpCliSiTef });
                Sessao.Save(new Titulo { Descricao = "CREDIARIO", TipoTitulo = TipoTituloEnum.Duplicata, CodigoPDV = "3", PermitirPDV = true, DescricaoECF = "03" });
                Sessao.Save(new Titulo { Descricao = "CHEQUE", TipoTitulo = TipoTituloEnum.Outros, CodigoPDV = "4", PermitirPDV = true, DescricaoECF = "04" });
                Sessao.Save(new PlanoPagamento { Descricao = "3X 30 DIAS", QuantidadeParcelas = 3, IntervaloDias = 30 });
                cliente = new Correntista { RazaoSocial = "MARIA DA SILVA", CPF_CNPJ = "12345678909", Email = "maria@exemplo.com", Cliente = true, LimiteCredito = 500m, DataCadastro = DateTime.Today };
                Sessao.Save(cliente);
                var operador = new Correntista { RazaoSocial = "OPERADOR", Usuario = "op", Senha = "1", Funcionario = true, FUN_LimiteDesconto = 10m, DataCadastro = DateTime.Today };
                Sessao.Save(operador);
                AppInfo.Funcionario = operador;
                AppInfo.Movimento = new Movimento { DataAbertura = DateTime.Today, HoraAbertura = "08:00:00", Status = StatusMovimentoEnum.Aberto, Funcionario = operador, ValorAbertura = 100m };
                Sessao.Save(AppInfo.Movimento);
                transacao.Commit();
            }

            if (servidor)
                PrepararServidor();

            if (EcfSemImpressora)
            {
                AppInfo.Configuracao.ModoTrabalhoFiscal = ModoTrabalhoFiscalEnum.PAFECF;
                AppInfo.Configuracao.ModeloImpressora = ModeloImpressoraEnum.Nenhum;
            }
            dialogos = new Dialogos();
            caixa = new frmCaixa();
        }

        /// <summary>
        /// Data-center mode (on the test's own, empty server database): the server controls
        /// credit limits and holds the customer, under the local customer's id (as the sync
        /// keeps it), with a balance of 50.00.
        /// </summary>
        private void PrepararServidor()
        {
            AppInfo.ConexaoServidor.InicializarConexao(true);
            AppInfo.ConexaoServidor.Factory.Update();
            ISession servidor = AppInfo.ConexaoServidor.Sessao;
            using (ITransaction transacao = servidor.BeginTransaction())
            {
                servidor.Save(new Correntista { RazaoSocial = cliente.RazaoSocial, Cliente = true, LimiteCredito = 500m, LimiteCreditoSaldo = 50m, DataCadastro = DateTime.Today }, cliente.Id);
                servidor.Save(new ConfiguracaoServidor { ControlarLimiteCredito = true });
                transacao.Commit();
            }
        }

        #endregion

        #region Teclas e telas

        /// <summary>
        /// Sells each typed entry; the roll line after the save stops the item (hidden value), so
        /// each saved item joins the sale and its totals as VenderItem does after that line.
        /// </summary>
        private void Vender(params string[] entradas)
        {
            dialogos.Resposta = DialogResult.OK;
            foreach (string entrada in entradas)
            {
                Digitar(caixa, entrada);
                Tecla(caixa, Keys.Enter);
            }
            foreach (VendaItem item in Sessao.QueryOver<VendaItem>().Where(i => i.Venda == caixa.Venda).List())
            {
                caixa.Venda.Items.Add(item);
                caixa.Venda.ValorBruto += item.ValorBruto;
                caixa.Venda.ValorLiquido += item.ValorLiquido;
            }
        }

        /// <summary>
        /// Drives the modal forms of the given types with trabalho from the form's own message
        /// loop, outside the answering timer's tick (so the dialogs it opens in turn are answered
        /// too), then answers the form if it is still open. An exception there closes the form and
        /// fails the call.
        /// </summary>
        private void Conduzir(Action<Form> trabalho, params Type[] tipos)
        {
            dialogos.AoAbrir = f =>
            {
                if (!tipos.Contains(f.GetType())) return;
                DialogResult resposta = dialogos.Resposta;
                dialogos.Resposta = DialogResult.None;
                f.BeginInvoke(new Action(() =>
                {
                    dialogos.Resposta = resposta;
                    try { trabalho(f); }
                    catch (Exception ex) { erroNoDialogo = ex; f.DialogResult = DialogResult.Abort; }
                    if (f.Visible && f.DialogResult == DialogResult.None)
                        f.DialogResult = resposta;
                }));
            };
        }

        private static void Pagamento(Form fechamento, string pagamento)
        {
            string[] partes = pagamento.Split('=');
            Digitar(fechamento, partes[0]);
            Tecla(fechamento, Keys.Enter);
            Digitar(fechamento, partes[1]);
            Tecla(fechamento, Keys.Enter);
        }

        /// <summary>The release dialog: user "caixa" (a releaser), its password, OK.</summary>
        private static void Liberar(Form permissao)
        {
            ((Control)Campo(permissao, "txtUsuario")).Text = "caixa";
            ((Control)Campo(permissao, "txtSenha")).Text = "1234";
            ((Button)Campo(permissao, "btnOk")).PerformClick();
        }

        private static void Clicar(Control tela, string texto)
        {
            foreach (Control filho in tela.Controls)
            {
                if (filho is Button && filho.Text == texto && filho.Visible)
                {
                    ((Button)filho).PerformClick();
                    return;
                }
                Clicar(filho, texto);
            }
        }

        private static void Digitar(Control tela, string texto)
        {
            foreach (char c in texto)
                typeof(Control).GetMethod("OnKeyPress", Privado).Invoke(tela, new object[] { new KeyPressEventArgs(c) });
        }

        private static void Tecla(Control tela, Keys tecla)
        {
            typeof(Control).GetMethod("OnKeyDown", Privado).Invoke(tela, new object[] { new KeyEventArgs(tecla) });
        }

        private static object Campo(object objeto, string nome)
        {
            for (Type tipo = objeto.GetType(); tipo != null; tipo = tipo.BaseType)
            {
                FieldInfo campo = tipo.GetField(nome, Privado | BindingFlags.Public);
                if (campo != null) return campo.GetValue(objeto);
            }
            throw new MissingFieldException(objeto.GetType().Name, nome);
        }

        #endregion

        #region Banco

        /// <summary>Every sale in the database, read in a new session.</summary>
        private static string Vendas()
        {
            using (ISession s = AppInfo.ConexaoLocal.Factory.OpenSession(true))
                return string.Join(" || ", s.QueryOver<Modelos.Venda>().List().OrderBy(v => v.Id).Select(v => string.Format(CultureInfo.InvariantCulture,
                    "{0} {1} {2} {3:0.00} pago {4:0.00} troco {5:0.00} | {6} | {7}", v.Status, v.Operador == null ? "-" : v.Operador.Usuario,
                    v.Cliente == null ? "-" : v.Cliente.RazaoSocial, v.ValorLiquido, v.ValorPago, v.Troco,
                    string.Join("; ", v.Items.OrderBy(i => i.Id).Select(i => string.Format(CultureInfo.InvariantCulture, "{0} {1:0.###} x {2:0.00} = {3:0.00}{4}",
                        i.Descricao, i.Quantidade, i.ValorUnitario, i.ValorTotal, i.Cancelado ? " cancelado" : ""))),
                    string.Join("; ", v.Pagamentos.OrderBy(p => p.Sequencia).Select(Descrever)))));
        }

        private static string Descrever(VendaPag p)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} {1:0.00} pago {2:0.00} troco {3:0.00} dia {4}",
                p.Titulo.Descricao, p.ValorInformado, p.ValorPago, p.ValorTroco, (p.DataVencimento.Date - DateTime.Today).Days);
        }

        #endregion
    }
}
