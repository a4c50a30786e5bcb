/*
 * Opens one shift through Caixa in the program folder's domain and runs report jobs against it.
 * Caixa.Abrir loads the program info, opens the database, sets the fiscal configuration and builds
 * frmCaixa. It then saves a movement with its opening suprimento, a sangria, a second suprimento,
 * and three sales with their items and payments. Each test calls Caixa.Executar with a job name.
 * Executar empties the printer's roll file, collects the title and text of every report window
 * opened while its Dialogos is alive, runs the job, then appends the roll's lines. Abrir must run
 * before Executar, since the sale fields it reads are set by AbrirTurno.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;
using zalviBex.Emissor;
using zalviBex.Enums;
using zalviBex.Modelos;
using zalviBex.TEF;
using zalviBex.Tests.Apoio;
using zalviBex.Tests.Dados;
using zalviBex.Util;

namespace zalviBex.Tests.Relatorios
{
    /// <summary>
    /// The report jobs and frmRelatorios on one shift (opened as the program opens it, with the
    /// register screen built): a cash sale with a cancelled item, a card and credit sale in three
    /// installments, a cancelled sale, a sangria and a suprimento. Each test reads the lines of
    /// the report windows the job opens. In the SINPED collection for the fiscal-file job.
    /// </summary>
    [Collection("SINPED")]
    public class RelatoriosTests : IClassFixture<RelatoriosTests.Turno>
    {
        /// <summary>
        /// One instance for the whole class, so every test reads the same shift. Tests only read
        /// it, except "sem-arquivo", which renames a report file and puts it back.
        /// </summary>
        public sealed class Turno : IDisposable
        {
            /// <summary>
            /// Exposed so tests can build expected paths under the program folder, as the export
            /// test does with Pasta.Pasta.
            /// </summary>
            public PastaPrograma Pasta { get; } = new PastaPrograma();
            public Caixa Caixa { get; }
            public Turno()
            {
                // A terminal in production: the emitter comes from its fiscal mode.
                Pasta.Alterar("OpcoesCaixa.Config", "DEV-MODE", "R");
                // Caixa derives from MarshalByRefObject, so this instance lives in the program
                // folder's domain and each call crosses into it. The three receipts checked below
                // come from the three cash movements in AbrirTurno, in the order it makes them.
                Caixa = Pasta.Iniciar<Caixa>();
                // On an NFC-e terminal each cash in and cash out shows its receipt.
                Assert.Equal(new[] { "suprimento: ", "sangria: ", "suprimento: " }, Caixa.Abrir());
            }
            public void Dispose() => Pasta.Dispose();
        }

        private readonly Turno turno;
        /// <summary>
        /// xUnit passes the same Turno to every test of this class.
        /// </summary>
        public RelatoriosTests(Turno turno) { this.turno = turno; }

        [Fact]
        public void MovimentacaoSomaAsVendasFinalizadasPorFormaESangriasESuprimentos()
        {
            // The first element is the window's title, and the report lines follow it.
            string[] janela = turno.Caixa.Executar("movimentacao");

            Assert.Equal("movimentacao", janela[0]);
            Assert.Contains("Operador: CAIXA", janela);
            // The cancelled sale (99.00) counts nowhere; cash is net of the change.
            Assert.Contains("Vendas finalizadas: 2   Total: 65.00", janela);
            // Worked numbers: the two finished sales total 20 + 45 = 65. Cash is 50 tendered minus
            // 30 change = 20, card is 15, and crediário is two 15 installments = 30. The filter
            // keeps the two-space lines that are not numbered cash movements.
            Assert.Equal(new[] { "  Cartao: 15.00", "  Crediario: 30.00", "  Dinheiro: 20.00" }, janela.Where(l => l.StartsWith("  ") && !l.Contains("nº")));
            // The opening float is the shift's first suprimento.
            Assert.Contains("Suprimentos: 150.00", janela);
            // 150 = the 100 opening suprimento + the 50 reinforcement. The single sangria is 30.
            Assert.Contains("Sangrias: 30.00", janela);
            // Suprimentos are numbered 1 and 2, and the sangria is numbered 1 on its own. The
            // timestamps are stripped because they come from the moment the test runs.
            Assert.Equal(new[] { "  nº 1 Dinheiro: 100.00", "  nº 2 Reforco troco: 50.00", "  nº 1 Troco banco: 30.00" },
                janela.Where(l => l.StartsWith("  nº")).Select(l => Regex.Replace(l, @"\d\d/\d\d/\d{4} \d\d:\d\d:\d\d ", "")));
        }

        [Fact]
        public void VendaNFCeMostraOsItensSemOCanceladoOsPagamentosEAUrlECortaOPapel()
        {
            string[] janela = turno.Caixa.Executar("venda");

            Assert.Equal("nfce_termica", janela[0]);
            // Item lines are those starting with a digit and holding " x ". Sequences 1 and 2
            // remain, and sequence 3, the cancelled coffee, is absent.
            Assert.Equal(new[] { "1 7890000000017 Pao 10 x 0.50 = 5.00", "2 7890000000024 Cafe 500g 1 x 15.00 = 15.00" }, janela.Where(l => l.Contains(" x ") && char.IsDigit(l[0])));
            Assert.Contains("Dinheiro: 50.00", janela);
            // Tendered 50 on a total of 20, so the change is 30.
            Assert.Contains("Troco R$: 30.00", janela);
            // A parameter value keeps the '=' signs of the URL.
            Assert.Contains("Consulte pela chave de acesso em https://nfce.exemplo/consulta?p=26240312345678000195650010000001011|2|1", janela);
            // The roll's lines are appended after all window lines, so the cut mark ends the
            // array.
            Assert.Contains(" corte ", janela.Last());
        }

        [Fact]
        public void ExportarVendaNFCeGravaOArquivoEImprimeNaBobina()
        {
            // With true as the third argument there is no window. resultado[0] is the path
            // Executar adds, followed by the file's lines and then the roll's lines.
            string[] resultado = turno.Caixa.Executar("exportar");

            // No window: the file is written in RelatoriosGerados and printed on the roll, then cut.
            Assert.Equal(Path.Combine(turno.Pasta.Pasta, "RelatoriosGerados", "000000001_relatorio_nfce.pdf"), resultado[0]);
            Assert.Contains("1 7890000000017 Pao 10 x 0.50 = 5.00", resultado);
            // Two matches, one from the exported file and one from the roll.
            Assert.Equal(new[] { "Valor a pagar R$: 20.00", "Valor a pagar R$: 20.00" }, resultado.Where(l => l.StartsWith("Valor a pagar")));
            Assert.Contains(" corte ", resultado.Last());
        }

        [Theory]
        [InlineData("sangria", "Sangria nº 1 - Movimento nº 1", "Histórico: Troco banco", "Valor: R$ 30.00")]
        [InlineData("suprimento", "Suprimento nº 2 - Movimento nº 1", "Histórico: Reforco troco", "Valor: R$ 50.00")]
        public void ComprovanteDeSangriaESuprimentoTrazOperadorHistoricoEValor(string relatorio, string numero, string historico, string valor)
        {
            // Sangria id 1 and suprimento id 2 are fetched by id and match the rows AbrirTurno
            // saved: sangria 30 and the 50 reinforcement.
            string[] janela = turno.Caixa.Executar(relatorio);

            Assert.Equal(relatorio, janela[0]);
            // The order is checked exactly: number line, operator, history, value.
            Assert.Equal(new[] { numero, "Operador: CAIXA", historico, valor }, janela.Where(l => l == numero || l.StartsWith("Operador") || l.StartsWith("Histórico") || l.StartsWith("Valor")));
            Assert.Contains(" corte ", janela.Last());
        }

        [Fact]
        public void ComprovanteTEFImprimeCadaViaDoGerenciador()
        {
            // Pays 15 with the title whose description is "Cartao", then prints the gateway's
            // receipt.
            string[] janela = turno.Caixa.Executar("tef");

            // In NFC-e mode each copy the card gateway prints goes through the TEF receipt report.
            Assert.Equal(new[] { "comprovante_tef", "COMPROVANTE DE PAGAMENTO - CARTAO", "VIA CLIENTE" }, janela.Take(3));
            Assert.Equal(new[] { "VIA CLIENTE", "VIA ESTABELECIMENTO" }, janela.Where(l => l.StartsWith("VIA ")));
            Assert.Equal(2, janela.Count(l => l == "VALOR: R$ 15,00"));
            // One cut per copy, two copies.
            Assert.Equal(2, janela.Count(l => l.Contains(" corte ")));
        }

        [Fact]
        public void ComprovanteDeVendaAPrazoListaAsParcelas()
        {
            // The report window is shown without waiting, so Executar reads and closes every open
            // form other than frmCaixa.
            string[] janela = turno.Caixa.Executar("prazo");

            Assert.Equal("zalviBexNFCeRecPreVenda", janela[0]);
            Assert.Contains("Cliente: Maria da Silva  CPF/CNPJ: 12345678909", janela);
            // Lines starting with a digit are the installments. The card installment is due on the
            // sale day, and the two crediário installments fall one and two months later, from
            // dia.AddMonths in AbrirTurno.
            Assert.Equal(new[] { "1  Cartao  05/03/2024  15.00", "2  Crediario  05/04/2024  15.00", "3  Crediario  05/05/2024  15.00" },
                janela.Where(l => l.Length > 0 && char.IsDigit(l[0])));
        }

        [Fact]
        public void SemOArquivoDoRelatorioAvisaOErro()
        {
            // With sangria.mrt renamed, the job returns the messages Dialogos recorded instead of
            // window lines, and the roll is not read.
            string[] janela = turno.Caixa.Executar("sem-arquivo");

            Assert.Equal(new[] { ": Erro ao Imprimir Sangria: Erro ao Imprimir: arquivo de relatório não encontrado." }, janela);
        }

        [Fact]
        public void FrmRelatoriosExecutaUmRelatorioEOSintegraDoPeriodo()
        {
            string[] vistos = turno.Caixa.Executar("frmRelatorios");

            // The suprimento by its number, then the SINTEGRA file of March 2024 with the two
            // products sold in the period (the cancelled item and sale left out).
            Assert.Equal("Suprimento nº 2 - Movimento nº 1", vistos[1]);
            // vistos[0] is the first window's title. vistos[1] is its suprimento line, vistos[2]
            // is a recorded message after the first, and vistos[3] onward is SINTEGRA.txt.
            Assert.Equal("Relatórios: SINTEGRA (período): concluído.", vistos[2]);
            // Positions 107 to 122 of record 10 hold the start and end of the period.
            Assert.Equal("2024030120240331", vistos[3].Substring(107, 16));
            // Positions 31 to 73 of each 60D hold the code padded to 14, the quantity with three
            // decimals in 13 digits, and the value in cents in 16 digits. Bread: 10 →
            // 0000000010000, 5.00 → 500. Coffee: 1 + 3 = 4 → 0000000004000, 15 + 45 = 60.00 →
            // 6000. The cancelled line and the cancelled sale of 6.6 add nothing.
            Assert.Equal(new[] { "1".PadRight(14) + "0000000010000" + "0000000000000500", "2".PadRight(14) + "0000000004000" + "0000000000006000" },
                vistos.Where(l => l.StartsWith("60D")).Select(l => l.Substring(31, 43)));
        }
    }

    /// <summary>
    /// Runs in the program folder's AppDomain: opens the database and the shift as the program
    /// does, builds the register screen, then runs one job and returns the windows it opened
    /// (title, then the report lines) or the files it wrote.
    /// </summary>
    public class Caixa : MarshalByRefObject
    {
        /// <summary>
        /// Set by AbrirTurno and read by the "venda", "exportar" and "prazo" jobs.
        /// </summary>
        private Venda venda, vendaPrazo;

        /// <summary>
        /// Runs the opening inside a Dialogos, so the receipts shown while opening are recorded and
        /// returned.
        /// </summary>
        public string[] Abrir()
        {
            using (var dialogos = new Dialogos())
            {
                AbrirTurno();
                return dialogos.Vistos.ToArray();
            }
        }

        private void AbrirTurno()
        {
            Info.CarregarInformacoes();
            // The database is opened before the session below is read.
            Program.AbrirBanco();
            var s = AppInfo.ConexaoLocal.Sessao;
            // SingleOrDefault gives null when no account has user "caixa", and the movement's
            // Funcionario would then be null too.
            AppInfo.Funcionario = s.QueryOver<Correntista>().Where(c => c.Usuario == "caixa").SingleOrDefault();
            AppInfo.Configuracao.RazaoSocial = "Padaria Sao Joao Ltda";
            AppInfo.Configuracao.CNPJ_CPF = "12345678000195";
            // An NFC-e terminal in production.
            AppInfo.Configuracao.ModoTrabalhoFiscal = ModoTrabalhoFiscalEnum.NFCE;
            AppInfo.Configuracao.AmbienteNFCe = AmbienteNFCeEnum.Producao;
            // Executar later reads frmCaixa.Instancia and its printer. The screen is built here,
            // after the fiscal mode is set.
            new frmCaixa();
            using (var t = s.BeginTransaction())
            {
                s.Update(AppInfo.Configuracao);
                // The movement is saved before the suprimento, inside the same transaction, so
                // that suprimento becomes nº 1 of this movement.
                AppInfo.Movimento = new Movimento { DataAbertura = DateTime.Today, HoraAbertura = "08:00:00", Status = StatusMovimentoEnum.Aberto, Funcionario = AppInfo.Funcionario, ValorAbertura = 100m };
                s.Save(AppInfo.Movimento);
                CaixaUtil.Suprimento("Dinheiro", 100m, false);
                t.Commit();
            }
            // The sangria and the second suprimento run after the commit, each with its receipt.
            CaixaUtil.Sangria("Troco banco", 30m);
            CaixaUtil.Suprimento("Reforco troco", 50m);

            using (var t = s.BeginTransaction())
            {
                // Fixed ids 1 and 2 give the product codes seen in the SINTEGRA 60D records. Merge
                // returns the persistent instance, which the items then reference.
                var pao = (Produto)s.Merge(new Produto { Id = 1, Descricao = "Pao", CodigoBarra = "7890000000017", ValorVenda = 0.5m });
                var cafe = (Produto)s.Merge(new Produto { Id = 2, Descricao = "Cafe 500g", CodigoBarra = "7890000000024", ValorVenda = 15m });
                var dinheiro = new Titulo { Descricao = "Dinheiro", TipoTitulo = TipoTituloEnum.Dinheiro };
                var cartao = new Titulo { Descricao = "Cartao", TipoTitulo = TipoTituloEnum.Cartao, GerenciadorTEF = ACBrFramework.TEFD.TefTipo.gpCliSiTef };
                var crediario = new Titulo { Descricao = "Crediario", TipoTitulo = TipoTituloEnum.Duplicata };
                var maria = new Correntista { RazaoSocial = "Maria da Silva", CPF_CNPJ = "12345678909" };
                // Titles and client are saved before the sales and payments that point to them.
                foreach (object o in new object[] { dinheiro, cartao, crediario, maria })
                    s.Save(o);
                DateTime dia = new DateTime(2024, 3, 5);

                // Total 20 = 10 × 0.50 + 1 × 15. The second coffee line is saved with its
                // cancelled flag and is not counted in the total.
                venda = Venda(s, dia, 20m, 50m, 30m, StatusVendaEnum.Finalizada, null, (pao, 10m, false), (cafe, 1m, false), (cafe, 1m, true));
                Pagar(s, venda, (dinheiro, 50m, 30m, dia));
                // 3 × 15 = 45, paid as three 15 installments.
                vendaPrazo = Venda(s, dia, 45m, 45m, 0m, StatusVendaEnum.Finalizada, maria, (cafe, 3m, false));
                Pagar(s, vendaPrazo, (cartao, 15m, 0m, dia), (crediario, 15m, 0m, dia.AddMonths(1)), (crediario, 15m, 0m, dia.AddMonths(2)));
                // 6.6 × 15 = 99, and the status is Cancelada, so reports leave this sale out.
                Pagar(s, Venda(s, dia, 99m, 99m, 0m, StatusVendaEnum.Cancelada, null, (cafe, 6.6m, false)), (dinheiro, 99m, 0m, dia));
                t.Commit();
            }
        }

        /// <summary>
        /// Saves the sale, then its items numbered from 1 in argument order. ValorTotal is quantity
        /// times the product's ValorVenda, for example 10 × 0.50 = 5.00.
        /// </summary>
        private static Venda Venda(NHibernate.ISession s, DateTime dia, decimal total, decimal pago, decimal troco, StatusVendaEnum status, Correntista cliente, params (Produto Produto, decimal Quantidade, bool Cancelado)[] itens)
        {
            var v = new Venda { Data = dia, Hora = "10:00:00", Status = status, Cliente = cliente, ValorBruto = total, ValorLiquido = total, ValorPago = pago, Troco = troco };
            s.Save(v);
            int n = 0;
            foreach (var i in itens)
                s.Save(new VendaItem { Sequencia = ++n, Venda = v, Produto = i.Produto, Descricao = i.Produto.Descricao, Quantidade = i.Quantidade,
                    ValorUnitario = i.Produto.ValorVenda, ValorTotal = i.Quantidade * i.Produto.ValorVenda, Cancelado = i.Cancelado, CFOP = "5102", AliquotaICMS = 17m });
            return v;
        }

        /// <summary>
        /// ValorPago is the amount tendered minus change, for example 50 − 30 = 20. Installments
        /// are numbered from 1.
        /// </summary>
        private static void Pagar(NHibernate.ISession s, Venda v, params (Titulo Titulo, decimal Valor, decimal Troco, DateTime Vencimento)[] parcelas)
        {
            int n = 0;
            foreach (var p in parcelas)
                s.Save(new VendaPag { Sequencia = ++n, Venda = v, Titulo = p.Titulo, ValorInformado = p.Valor, ValorPago = p.Valor - p.Troco, ValorTroco = p.Troco, DataVencimento = p.Vencimento });
        }

        public string[] Executar(string tarefa)
        {
            // The paper roll of the receipt printer, emptied before each job.
            string bobina = Path.Combine(AppInfo.DiretorioAplicacao, "Impressao", frmCaixa.Instancia.ImpressoraNF.GetType().Name + ".txt");
            if (File.Exists(bobina))
                File.Delete(bobina);
            // Collects the lines of the windows opened by the job, in opening order.
            var janelas = new List<string>();
            using (var dialogos = new Dialogos())
            {
                // Each window the Dialogos reports is turned into its title and text lines.
                dialogos.AoAbrir = f => janelas.AddRange(Linhas(f));
                switch (tarefa)
                {
                    case "movimentacao": RelatorioUtil.ImprimirMovimentacao(AppInfo.Movimento); break;
                    case "venda": RelatorioUtil.ImprimirVenda(venda, "https://nfce.exemplo/consulta?p=26240312345678000195650010000001011|2|1"); break;
                    case "sangria": RelatorioUtil.ImprimirSangria(AppInfo.ConexaoLocal.Sessao.Get<Sangria>(1)); break;
                    case "suprimento": RelatorioUtil.ImprimirSuprimento(AppInfo.ConexaoLocal.Sessao.Get<Suprimento>(2)); break;
                    case "tef":
                        var tef = new GatewayTEF();
                        tef.EfetuarPagamento(AppInfo.ConexaoLocal.Sessao.QueryOver<Titulo>().Where(t => t.Descricao == "Cartao").SingleOrDefault(), 15m);
                        tef.ImprimirComprovante();
                        break;
                    case "exportar":
                        // The third argument makes the job write its file to RelatoriosGerados,
                        // which is read back here.
                        RelatorioUtil.ImprimirVenda(venda, "", true);
                        string arquivo = Path.Combine(AppInfo.DiretorioAplicacao, "RelatoriosGerados", "000000001_relatorio_nfce.pdf");
                        janelas.Add(arquivo);
                        janelas.AddRange(File.ReadAllLines(arquivo));
                        break;
                    case "prazo":
                        var emissor = new EmissorNFCe();
                        emissor.IniciarVenda(vendaPrazo);
                        emissor.ImprimirVendaPrazo();
                        // Shown without waiting: read and close the report window.
                        foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != frmCaixa.Instancia).ToList())
                        {
                            janelas.AddRange(Linhas(f));
                            f.Close();
                        }
                        break;
                    case "sem-arquivo":
                        string mrt = Path.Combine(AppInfo.DiretorioAplicacao, "Relatorios", "sangria.mrt");
                        // Renamed away and restored in finally, so later tests still find the
                        // report file even when printing throws.
                        File.Move(mrt, mrt + ".bak");
                        try { RelatorioUtil.ImprimirSangria(AppInfo.ConexaoLocal.Sessao.Get<Sangria>(1)); }
                        finally { File.Move(mrt + ".bak", mrt); }
                        return dialogos.Vistos.ToArray();
                    case "frmRelatorios":
                        // Returns early, without the roll's lines.
                        return Relatorios(dialogos, janelas);
                }
            }
            // Read after the Dialogos is disposed, so the roll's lines always come after the
            // window lines.
            if (File.Exists(bobina))
                janelas.AddRange(File.ReadAllLines(bobina));
            return janelas.ToArray();
        }

        /// <summary>frmRelatorios as the operator uses it: the suprimento by number, then SINTEGRA for March 2024.</summary>
        private static string[] Relatorios(Dialogos dialogos, List<string> janelas)
        {
            using (var form = new frmRelatorios())
            {
                // Shown so its controls exist. They are found by name, and an item text missing
                // from the list yields SelectedIndex −1.
                form.Show();
                var lista = (ListBox)form.Controls["lstTarefas"];
                var executar = (Button)form.Controls["btnExecutar"];
                lista.SelectedIndex = lista.Items.Cast<object>().Select(i => i.ToString()).ToList().IndexOf("Suprimento (número)");
                form.Controls["txtNumero"].Text = "2";
                executar.PerformClick();
                lista.SelectedIndex = lista.Items.Cast<object>().Select(i => i.ToString()).ToList().IndexOf("SINTEGRA (período)");
                ((DateTimePicker)form.Controls["dtInicial"]).Value = new DateTime(2024, 3, 1);
                ((DateTimePicker)form.Controls["dtFinal"]).Value = new DateTime(2024, 3, 31);
                executar.PerformClick();
            }
            // Keeps the first window's title and its first suprimento line. Skip(1) drops the
            // first recorded message, then the SINTEGRA.txt lines are appended.
            var vistos = new List<string> { janelas[0], janelas.First(l => l.StartsWith("Suprimento nº")) };
            vistos.AddRange(dialogos.Vistos.Skip(1));
            vistos.AddRange(File.ReadAllLines(Path.Combine(AppInfo.DiretorioAplicacao, "SINTEGRA.txt")));
            return vistos.ToArray();
        }

        /// <summary>A report window's title and lines (the engine shows them in a text box).</summary>
        private static IEnumerable<string> Linhas(Form f)
        {
            // Only the first TextBox is read. A window without one adds nothing, not even its
            // title.
            TextBox texto = f.Controls.OfType<TextBox>().FirstOrDefault();
            return texto == null ? new string[0] : new[] { f.Text }.Concat(texto.Lines);
        }
    }
}
