using System;
using Xunit;
using zalviBex.Enums;
using zalviBex.Tests.Dados;

namespace zalviBex.Tests.NFCe
{
    /// <summary>The register open with the NFC-e emitter, shared by the tests of one run.</summary>
    public sealed class CaixaNFCe : IDisposable
    {
        private readonly PastaPrograma pasta = new PastaPrograma();
        public Caixa Caixa { get; }

        public CaixaNFCe()
        {
            // A terminal in production: the emitter comes from its fiscal mode.
            pasta.Alterar("OpcoesCaixa.Config", "DEV-MODE", "R");
            Caixa = pasta.Iniciar<Caixa>();
            Caixa.Abrir();
        }

        public void Dispose() => pasta.Dispose();
    }

    /// <summary>
    /// Sales finished through frmCaixa and EmissorNFCe over SuperNF and the NF-e stand-in (its web
    /// service authorises or rejects), each with its own sale.
    /// </summary>
    [Collection("NFe")]
    public class EmissorNFCeTests : IClassFixture<CaixaNFCe>
    {
        const string Cnpj = "11444777000161";
        private readonly Caixa caixa;

        public EmissorNFCeTests(CaixaNFCe fixture) { caixa = fixture.Caixa; }

        [Fact]
        public void Venda_autorizada_guarda_xml_chave_e_protocolo()
        {
            var v = caixa.Vender(Cnpj, "1");

            Assert.Equal("100", v["cStat"]);
            Assert.Matches("^35\\d{4}" + Cnpj + "65001\\d{9}1\\d{9}$", v["Chave"]);
            Assert.Matches("^\\d{15}$", v["Protocolo"]);
            Assert.Equal("", v["RetornoWS"]);
            Assert.Contains("<chNFe>" + v["Chave"] + "</chNFe>", v["XML"]);
            Assert.Contains("<nProt>" + v["Protocolo"] + "</nProt>", v["XML"]);
            Assert.Contains("<nNF>" + v["Numero"] + "</nNF>", v["XML"]);
            Assert.Contains("<vNF>47.50</vNF>", v["XML"]);
        }

        [Fact]
        public void Danfce_gravado_com_a_nota()
        {
            var v = caixa.Vender(Cnpj, "1");

            Assert.Contains(v["Chave"], v["DANFCe"]);
            Assert.Contains("Protocolo de autorização: " + v["Protocolo"], v["DANFCe"]);
            Assert.Contains("NFC-e nº " + v["Numero"] + " Série 1", v["DANFCe"]);
            Assert.Contains("Valor a pagar R$: 47,50", v["DANFCe"]);
            Assert.Contains("Dinheiro: 50,00", v["DANFCe"]);
            Assert.Contains("Troco R$: 2,50", v["DANFCe"]);
        }

        [Fact]
        public void Rejeitada_vai_para_contingencia_com_o_motivo()
        {
            // A typo in the issuer's CNPJ (last check digit).
            var v = caixa.Vender("11444777000162", "1");

            Assert.Contains("CNPJ do emitente inválido", v["RetornoWS"]);
            Assert.Equal("", v["Protocolo"]);
            Assert.Equal('9', v["Chave"][34]);
            Assert.Contains("<tpEmis>9</tpEmis>", v["XML"]);
            Assert.Contains("<xJust>FALHA DE COMUNICACAO COM A SEFAZ</xJust>", v["XML"]);
            Assert.Contains(v["Chave"], v["DANFCe"]);
        }

        [Fact]
        public void Numero_duplicado_passa_ao_seguinte()
        {
            var primeira = caixa.Vender(Cnpj, "9");
            caixa.PerderVendas("9");

            var v = caixa.Vender(Cnpj, "9");

            Assert.Equal("100", primeira["cStat"]);
            Assert.Equal(primeira["Numero"], v["NumeroAnterior"]);
            Assert.Equal(int.Parse(primeira["Numero"]) + 1, int.Parse(v["Numero"]));
            Assert.Contains("Duplicidade", v["RetornoWS"]);
            Assert.Equal(primeira["Chave"].Substring(6, 28), v["ChaveAnterior"].Substring(6, 28));
            Assert.Contains("<nNF>" + v["Numero"] + "</nNF>", v["XML"]);
        }

        [Fact]
        public void Item_cancelado_fica_fora_da_nota()
        {
            var v = caixa.Vender(Cnpj, "1", cancelar: 2);

            Assert.Equal("100", v["cStat"]);
            Assert.Contains("<cProd>ARZ5</cProd>", v["XML"]);
            Assert.DoesNotContain("<cProd>FJ1</cProd>", v["XML"]);
            Assert.Contains("<vNF>40.00</vNF>", v["XML"]);
            Assert.DoesNotContain("Feijao", v["DANFCe"]);
        }

        /// <summary>
        /// Duplicata (05) is left out: a credit sale also prints the credit-sale slip, whose report
        /// keeps its own connection (banco.db in the working directory, the program's folder when
        /// it is started as the README says, not the test's).
        /// </summary>
        [Theory]
        [InlineData(TipoTituloEnum.Dinheiro, "01")]
        [InlineData(TipoTituloEnum.Cartao, "03")]
        [InlineData(TipoTituloEnum.Vale, "12")]
        [InlineData(TipoTituloEnum.Outros, "99")]
        public void Pagamento_da_venda_vira_tPag_da_nota(TipoTituloEnum titulo, string tPag)
        {
            var v = caixa.Vender(Cnpj, "1", titulo);

            Assert.Equal("100", v["cStat"]);
            Assert.Contains("<detPag><tPag>" + tPag + "</tPag><vPag>47.50</vPag></detPag>", v["XML"]);
        }
    }
}
