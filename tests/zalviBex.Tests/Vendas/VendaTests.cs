using Xunit;
using zalviBex.Tests.Dados;

namespace zalviBex.Tests.Vendas
{
    /// <summary>
    /// Selling on the register screen. Every item sale stops at the receipt-roll line after the
    /// item is saved (a hidden value), so these check what is saved before it.
    /// </summary>
    public class VendaTests
    {
        private static string Executar(System.Func<Caixa, string> trabalho)
        {
            using (var pasta = new PastaPrograma())
                return trabalho(pasta.Iniciar<Caixa>());
        }

        [Fact]
        public void QuantidadeECodigoDigitadosAbremAVendaEGravamOItem()
        {
            Assert.Equal("Aberto op - 0.00 pago 0.00 troco 0.00 | FEIJAO 1KG 3 x 8.50 = 25.50 | ",
                Executar(c => c.VenderPorTeclas("3*2")));
        }

        [Theory]
        [InlineData("7891234567895", "ARROZ 5KG 1 x 25.00 = 25.00")]
        [InlineData("17890000000021", "FEIJAO 1KG 1 x 8.50 = 8.50")]
        [InlineData("2", "FEIJAO 1KG 1 x 8.50 = 8.50")]
        [InlineData("999", "")]
        [InlineData("3", "")]
        public void ItemPeloCodigoDeBarrasReferenciaOuCodigoEPrecoZeroRecusado(string codigo, string item)
        {
            Assert.Equal("Aberto op - 0.00 pago 0.00 troco 0.00 | " + item + " | ", Executar(c => c.VenderCodigo(codigo)));
        }

        [Fact]
        public void CodigoDesconhecidoAbreAPesquisaEVendeOProdutoEscolhido()
        {
            Assert.Equal("Aberto op - 0.00 pago 0.00 troco 0.00 | FEIJAO 1KG 2 x 8.50 = 17.00 | ",
                Executar(c => c.PesquisarProduto("feij")));
        }

        /// <summary>Release mode with no fiscal mode chosen: the register still opens, with the test emitter.</summary>
        [Fact]
        public void SemModoFiscalForaDoDesenvolvimentoOCaixaAbreEVende()
        {
            using (var pasta = new PastaPrograma())
            {
                pasta.Alterar("OpcoesCaixa.Config", "DEV-MODE", "R");
                Assert.Equal("Aberto op - 0.00 pago 0.00 troco 0.00 | FEIJAO 1KG 1 x 8.50 = 8.50 | ", pasta.Iniciar<Caixa>().VenderCodigo("2"));
            }
        }

        [Fact]
        public void CancelarItemGravaOItemCanceladoETiraDoTotal()
        {
            Assert.Equal("Aberto op - 8.50 pago 0.00 troco 0.00 | ARROZ 5KG 1 x 25.00 = 25.00 cancelado; FEIJAO 1KG 1 x 8.50 = 8.50 |  / 8.50",
                Executar(c => c.CancelarItem()));
        }

        [Fact]
        public void CancelarVendaGravaACanceladaELiberaOCaixa()
        {
            Assert.Equal("Cancelada op - 25.00 pago 0.00 troco 0.00 | ARROZ 5KG 1 x 25.00 = 25.00 |  / True CAIXA ABERTO",
                Executar(c => c.CancelarVenda()));
        }

        /// <summary>The operator's maximum is 10%: above it only a releaser's login applies it.</summary>
        [Theory]
        [InlineData("5", false, false, "5.00 0.00 95.00")]
        [InlineData("8", false, true, "0.00 8.00 108.00")]
        [InlineData("20", false, false, "0.00 0.00 100.00")]
        [InlineData("20", true, false, "20.00 0.00 80.00")]
        public void DescontoOuAcrescimoAteOMaximoDoOperadorOuLiberado(string percentual, bool liberar, bool acrescimo, string esperado)
        {
            Assert.Equal(esperado, Executar(c => c.Desconto(percentual, liberar, acrescimo)));
        }

        /// <summary>The roll's rows are disposed, not only detached, when the paid sale leaves the screen.</summary>
        [Fact]
        public void BobinaLimpaAposOPagamentoLiberaSuasLinhas()
        {
            Assert.Equal("1 1", Executar(c => c.LinhasDaBobinaAposPagar()));
        }

        [Fact]
        public void ClienteIdentificadoAbreAVendaEmSeuNome()
        {
            Assert.Equal("Aberto op MARIA DA SILVA 0.00 pago 0.00 troco 0.00 |  | ",
                Executar(c => c.IdentificarCliente("maria")));
        }
    }
}
