/*
 * Drives the main menu through the Menu Caixa helper, which runs the program inside the
 * PastaPrograma's AppDomain, presses keys on its forms, fills their fields and answers their
 * dialogs. Each test opens the register with Abrir (operator and opening float) and then reads
 * results back from new database sessions or from files in the program folder. Vistos collects
 * every dialog shown, which is how rejected input is checked.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;
using zalviBex.Tests.Dados;

namespace zalviBex.Tests.Menu
{
    /// <summary>
    /// The main menu's jobs (F12 on the register): cash in and out, closing the register,
    /// parameters; each in its own program folder.
    /// </summary>
    public class MenuTests
    {
        [Fact]
        public void SuprimentoESangriaPeloMenuFicamNoMovimentoAberto()
        {
            using (var pasta = new PastaPrograma())
            {
                var caixa = pasta.Iniciar<Caixa>();
                // The opening float becomes the first cash-in, with the history "Dinheiro".
                caixa.Abrir("caixa", "100,00");

                caixa.Lancar(Keys.F6, "50,25", "Troco extra");
                caixa.Lancar(Keys.F8, "30,00", "Pagamento fornecedor");

                // Lancamentos lists all cash-in rows before the cash-out rows, and "aberto" marks
                // rows that belong to the open shift.
                Assert.Equal(new[] { "Suprimento aberto 100.00 Dinheiro", "Suprimento aberto 50.25 Troco extra", "Sangria aberto 30.00 Pagamento fornecedor" },
                    caixa.Lancamentos());
            }
        }

        [Theory]
        [InlineData(Keys.F6, "Suprimento: Informe o valor do suprimento.")]
        [InlineData(Keys.F8, "Sangria: Informe o valor da sangria.")]
        public void ValorVazioRecusadoSemGravar(Keys tecla, string aviso)
        {
            using (var pasta = new PastaPrograma())
            {
                var caixa = pasta.Iniciar<Caixa>();
                // A zero float records no cash-in row, so Lancamentos starts empty.
                caixa.Abrir("caixa", "0");

                // An empty amount is refused with a warning, and nothing is saved.
                caixa.Lancar(tecla, "", "Sem valor");

                Assert.Contains(aviso, caixa.Vistos);
                Assert.Empty(caixa.Lancamentos());
            }
        }

        [Fact]
        public void FechamentoFechaOMovimentoComTitulosETotaisDoRelatorio()
        {
            using (var pasta = new PastaPrograma())
            {
                var caixa = pasta.Iniciar<Caixa>();
                caixa.Abrir("caixa", "100,00");
                // Cadastrar returns the id of the cash payment type that the sale is paid with.
                int dinheiro = caixa.Cadastrar(1, "7890000000017", 17.50m);
                // The sale is 2 x 17.50 = 35.00; 50.00 is handed over with 15.00 change, so 35.00
                // is paid.
                caixa.Vender("7890000000017", 2, dinheiro, 50m, 15m);
                caixa.Lancar(Keys.F6, "50,25", "Troco extra");
                caixa.Lancar(Keys.F8, "30,00", "Pagamento fornecedor");

                string[] fechado = caixa.Fechar();

                // The cash-ins are 100.00 + 50.25 = 150.25, the entries are 150.25 + 35.00 =
                // 185.25, and the balance is 185.25 - 30.00 = 155.25.
                Assert.Equal("Fechado " + DateTime.Today.ToString("yyyy-MM-dd") + " suprimento 150.25 sangria 30.00 entrada 185.25 saida 30.00 saldo 155.25", fechado[0]);
                // Rows are ordered by id: first the sale's cash, then a row with no payment type
                // for the cash-ins, then one for the cash-outs.
                Assert.Equal("Dinheiro 35.00 0.00; - 150.25 0.00; - 0.00 30.00", fechado[1]);
                // The report is formatted in pt-BR with decimal commas, and it is split on both
                // CRLF and LF line ends.
                foreach (string linha in new[] { "Movimento nº 1 - Fechado", "  Dinheiro: 35,00", "Suprimentos: 150,25", "Sangrias: 30,00", "Saldo: 155,25" })
                    Assert.Contains(linha, fechado[2].Split(new[] { "\r\n", "\n" }, StringSplitOptions.None));
            }
        }

        [Fact]
        public void ParametrosGravadosFicamNumaNovaSessao()
        {
            using (var pasta = new PastaPrograma())
            {
                var caixa = pasta.Iniciar<Caixa>();
                caixa.Abrir("caixa", "0");

                caixa.Parametrizar("COM7", "19200", "CAIXA 07");

                // A new connection reads back the saved port, speed, preview option ("True" from
                // the ticked check box) and terminal name.
                Assert.Equal("COM7|19200|True|CAIXA 07", caixa.ConfiguracaoNovaSessao());
                // After the parameters are saved, the test expects NFeProps.xml under PAF20 in the
                // program folder.
                string[] nfe = File.ReadAllLines(Path.Combine(pasta.Pasta, "PAF20", "NFeProps.xml"));
                Assert.Contains("[AutomacaoComercial-Inclusao]", nfe);
                Assert.Contains(nfe, l => l.StartsWith("nfemap="));
            }
        }

        [Fact]
        public void IdentificacaoEParametrosDoAacVoltamAoAbrirDeNovo()
        {
            using (var pasta = new PastaPrograma())
            {
                var caixa = pasta.Iniciar<Caixa>();
                caixa.Abrir("caixa", "0");
                // Every third flag is set (indices 0, 3, 6, 9, 12 and 15), which reads back as
                // "10010010010010010" in FlagsPAF order.
                bool[] marcas = new bool[17];
                for (int i = 0; i < marcas.Length; i += 3)
                    marcas[i] = true;

                Assert.Equal("LAUDO123|zalviBex PDV|01.06|10010010010010010", caixa.Aac("LAUDO123", "zalviBex PDV", "01.06", marcas));
                // The file EmissorECF opens (acbrlib.ini beside the program).
                Assert.True(File.Exists(Path.Combine(pasta.Pasta, "acbrlib.ini")));
            }
        }
    }
}
