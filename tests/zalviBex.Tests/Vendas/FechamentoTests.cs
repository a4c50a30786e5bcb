using Xunit;
using zalviBex.Tests.Dados;

namespace zalviBex.Tests.Vendas
{
    /// <summary>
    /// Finishing a sale on frmFechamentoVenda (F5). The screen's own finish for cash and card
    /// depends on a hidden threshold, so after typing the payments the sale is finished with the
    /// screen's payments through frmCaixa.FinalizarVenda, as the screen does; a credit sale
    /// finishes through the screen itself.
    /// </summary>
    public class FechamentoTests
    {
        private const string Itens = "ARROZ 5KG 1 x 25.00 = 25.00; FEIJAO 1KG 1 x 8.50 = 8.50";

        /// <summary>Sale of 33.50 (1 x 25.00 + 1 x 8.50): cheque 20.00, then cash 50.00.</summary>
        [Fact]
        public void DoisTitulosComTrocoNoDinheiro()
        {
            using (var pasta = new PastaPrograma())
                Assert.Equal("Finalizada op - 33.50 pago 70.00 troco 36.50 | " + Itens +
                    " | CHEQUE 20.00 pago 20.00 troco 0.00 dia 0; DINHEIRO 50.00 pago 13.50 troco 36.50 dia 0",
                    pasta.Iniciar<Caixa>().Pagar(false, "4=20", "1=50"));
        }

        [Fact]
        public void CartaoPeloTEFAprovadoEComprovanteEntregueAImpressao()
        {
            string resultado;
            using (var pasta = new PastaPrograma())
                resultado = pasta.Iniciar<Caixa>().Pagar(true, "2=33,50");

            Assert.StartsWith("Finalizada op - 33.50 pago 33.50 troco 0.00 | " + Itens + " | CARTAO TEF 33.50 pago 33.50 troco 0.00 dia 0 / ", resultado);
            Assert.Contains("VIA CLIENTE", resultado);
            Assert.Contains("VIA ESTABELECIMENTO", resultado);
            Assert.Contains("VALOR: R$ 33,50 TRANSACAO APROVADA", resultado);
        }

        /// <summary>
        /// On a sale of 25.00: an unknown title code (the cursor stays on the code, so the amount
        /// typed next is read as a code too), a zero amount, and a card amount above the balance
        /// with an emitter that gives no change on cards: no payment, and the messages shown.
        /// </summary>
        [Theory]
        [InlineData("9=25", "0 2")]
        [InlineData("1=0", "0 0")]
        [InlineData("2=30", "0 1")]
        public void PagamentoRecusado(string pagamento, string esperado)
        {
            using (var pasta = new PastaPrograma())
                Assert.Equal(esperado, pasta.Iniciar<Caixa>().PagamentoRecusado(pagamento));
        }

        /// <summary>
        /// Plan 3 x 30 days on 100.00: three instalments with the rounding leftover on the last;
        /// after a down payment, the down payment counts as the first of the three.
        /// </summary>
        [Theory]
        [InlineData(null, "CREDIARIO 33.33 pago 33.33 troco 0.00 dia 30; CREDIARIO 33.33 pago 33.33 troco 0.00 dia 60; CREDIARIO 33.34 pago 33.34 troco 0.00 dia 90 / OK")]
        [InlineData("1=40", "DINHEIRO 40.00 pago 40.00 troco 0.00 dia 0; CREDIARIO 30.00 pago 30.00 troco 0.00 dia 30; CREDIARIO 30.00 pago 30.00 troco 0.00 dia 60 / OK")]
        public void VendaAPrazoEmParcelasDoPlano(string entrada, string esperado)
        {
            using (var pasta = new PastaPrograma())
                Assert.Equal(esperado, pasta.Iniciar<Caixa>().VenderAPrazo(false, false, entrada));
        }

        /// <summary>Release mode, PAF-ECF with no printer chosen: the register opens and finishes the credit sale without a coupon.</summary>
        [Fact]
        public void EcfSemImpressoraVendeAPrazoSemCupom()
        {
            using (var pasta = new PastaPrograma())
            {
                pasta.Alterar("OpcoesCaixa.Config", "DEV-MODE", "R");
                Caixa caixa = pasta.Iniciar<Caixa>();
                caixa.EcfSemImpressora = true;
                Assert.Equal("CREDIARIO 33.33 pago 33.33 troco 0.00 dia 30; CREDIARIO 33.33 pago 33.33 troco 0.00 dia 60; CREDIARIO 33.34 pago 33.34 troco 0.00 dia 90 / OK",
                    caixa.VenderAPrazo(false, false, null));
            }
        }

        /// <summary>
        /// Needs the MariaDB server (data-center mode): the customer's balance there is 50.00,
        /// below the 100.00 asked, so the sale goes on only when a releaser logs in.
        /// </summary>
        [Theory]
        [InlineData(false, " / None")]
        [InlineData(true, "CREDIARIO 33.33 pago 33.33 troco 0.00 dia 30; CREDIARIO 33.33 pago 33.33 troco 0.00 dia 60; CREDIARIO 33.34 pago 33.34 troco 0.00 dia 90 / OK")]
        public void LimiteDeCreditoExcedidoSoComLiberacao(bool liberar, string esperado)
        {
            using (var pasta = new PastaPrograma())
            {
                pasta.CentroDeDados();
                Assert.Equal(esperado, pasta.Iniciar<Caixa>().VenderAPrazo(true, liberar, null));
            }
        }
    }
}
