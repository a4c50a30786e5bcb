/*
 * Tests the NF-e jobs of SuperNF: building the XML, sending, events, number voiding, service
 * status, queries, DF-e distribution and printing. Nota builds a one-item, one-payment note in SP
 * in environment 2, as model 65 by default. Each test then changes the one value it needs to
 * check. Autorizada sends the note and insists on status 100 before events or queries use it. The
 * static counter gives each note a new nNF within the process.
 */
using System;
using System.IO;
using Xunit;

namespace zalviBex.Tests.NotasFiscais
{
    using SuperNF;
    using SuperNF.Classes;
    using Cybevia.NFe.Interop.Enums;

    /// <summary>
    /// NF-e jobs of SuperNF over the native NF-e stand-in. The native engine holds one state per process, so every
    /// test that reaches it belongs to the "NFe" collection and runs alone.
    /// </summary>
    [Collection("NFe")]
    public class NFeTests
    {
        const string Cnpj = "11222333000181";
        /// <summary>
        /// Next(1, 500000000) yields a start between 1 and 499999999, which each Nota raises by
        /// one.
        /// </summary>
        static int numero = new Random().Next(1, 500000000);

        /// <summary>
        /// With no recipient the note is marked for the final consumer. With one, the recipient
        /// fields are filled and ConsumidorFinal is false.
        /// </summary>
        static NFe Nota(double valor = 10, string dest = null, int modelo = 65)
        {
            var n = new NFe { UFWebServices = "SP", NumeroToken = "000001", CodigoToken = "CSC0TESTE", ConsumidorFinal = dest == null };
            n.Ide.cUF = 35; n.Ide.modelo = modelo; n.Ide.serie = 1; n.Ide.nNF = ++numero; n.Ide.cNF = 12345678; n.Ide.tpAmb = 2;
            n.Ide.tpEmis = 1; n.Ide.natOp = "VENDA"; n.Ide.dhEmi = "2024-05-10T10:00:00-03:00"; n.Ide.cMunFG = 3550308;
            n.Emit.CNPJCPF = Cnpj; n.Emit.xNome = "LOJA TESTE"; n.Emit.IE = "111111111111"; n.Emit.CRT = "1";
            n.Emit.End.xLgr = "RUA A"; n.Emit.End.nro = "1"; n.Emit.End.xMun = "SAO PAULO"; n.Emit.End.UF = "SP"; n.Emit.End.cMun = 3550308;
            if (dest != null) { n.Dest.CNPJCPF = dest; n.Dest.xNome = "CLIENTE"; n.Dest.indIEDest = "9"; }
            var det = new NFeDet();
            det.Prod.cProd = "7"; det.Prod.xProd = "ARROZ"; det.Prod.CFOP = "5.102"; det.Prod.uCom = "UN"; det.Prod.qCom = 1;
            det.Prod.vUnCom = valor; det.Prod.vProd = valor; det.Imp.ICMS.CST = "102";
            n.AdcDet(det);
            n.AdcPag(new NFePag { tPag = 1, vPag = valor });
            // The totals equal the single item's value (quantity 1 × valor). A test that changes
            // only vProd breaks that match.
            n.Total.ICMS.vProd = valor; n.Total.ICMS.vNF = valor;
            return n;
        }

        static NFe Autorizada(string dest = null)
        {
            var n = Nota(10, dest);
            Assert.True(n.Enviar());
            Assert.Equal(100, n.Retorno.Status);
            return n;
        }

        [Fact]
        public void Gerar_monta_o_xml_das_secoes_com_a_chave_sem_enviar()
        {
            var n = Nota();
            // The model changes after construction, and the key built by Gerar follows it.
            n.Ide.modelo = 55;
            Assert.Single(n.ListaProdutos);
            Assert.Single(n.ListaPagamentos);

            Assert.True(n.Gerar());

            string chave = n.Retorno.ChaveAcesso;
            // The key follows the 44-digit NF-e layout. It starts with cUF 35, then 2405 taken
            // from dhEmi, the issuer CNPJ, model 55 and series 001. Status stays -1 because Gerar
            // sends nothing.
            Assert.StartsWith("352405" + Cnpj + "55001", chave);
            Assert.Equal(44, chave.Length);
            Assert.Equal(-1, n.Retorno.Status);
            Assert.Contains("Id=\"NFe" + chave + "\"", n.XmlNfe);
            Assert.Contains("<CFOP>5102</CFOP>", n.XmlNfe);
            Assert.Contains("<tPag>01</tPag>", n.XmlNfe);
            Assert.Contains("<Signature", n.XmlNfe);
        }

        [Fact]
        public void Enviar_autoriza_e_devolve_protocolo_chave_url_e_xml()
        {
            var n = Autorizada();

            Assert.Equal(15, n.Retorno.Recibo.Length);
            Assert.Equal(44, n.Retorno.ChaveAcesso.Length);
            // After the key, the QR code URL carries "|2|2|1|", where the middle 2 matches the
            // environment set in Nota.
            Assert.Contains("qrcode?p=" + n.Retorno.ChaveAcesso + "|2|2|1|", n.URLNFCE);
            Assert.Contains("<nProt>" + n.Retorno.Recibo + "</nProt>", n.RetornarXML());
        }

        [Fact]
        public void Enviar_rejeitado_traz_status_e_motivo_da_sefaz()
        {
            var n = Nota();
            // A product total of 11 against an item of 10 is rejected with 564. Enviar still
            // returns true, so the call succeeds even though the note is refused.
            n.Total.ICMS.vProd = 11;

            Assert.True(n.Enviar());
            Assert.Equal(564, n.Retorno.Status);
            Assert.Contains("Rejeição", n.Retorno.Mensagem);
        }

        [Fact]
        public void Enviar_sem_conexao_falha_e_guarda_a_chave()
        {
            var n = Nota();
            // With no web service state, Enviar fails locally, yet the 44-digit key is already
            // built.
            n.UFWebServices = "";

            Assert.False(n.Enviar());
            Assert.Equal(-1, n.Retorno.Status);
            Assert.Contains("web service", n.Retorno.Mensagem);
            Assert.Equal(44, n.Retorno.ChaveAcesso.Length);
        }

        [Fact]
        public void Gerar_devolve_false_quando_a_montagem_falha()
        {
            var n = Nota();
            // cUF 0 makes the build fail, and the message points at the identification group.
            n.Ide.cUF = 0;

            Assert.False(n.Gerar());
            Assert.Equal(-1, n.Retorno.Status);
            Assert.Contains("identificação", n.Retorno.Mensagem);
        }

        [Fact]
        public void Acrescimo_do_item_em_vOutro_vai_para_o_xml()
        {
            var n = Nota();
            ((NFeProd)n.ListaProdutos[0]).vOutro = 2.5;

            Assert.True(n.Gerar());
            // The item's vOutro of 2.5 is written with two decimals, just before indTot.
            Assert.Contains("<vOutro>2.50</vOutro><indTot>", n.XmlNfe);
        }

        [Fact]
        public void Gerar_leva_a_fatura_de_AddFat_e_o_cep_com_hifen()
        {
            var n = Nota(10, "12345678909");
            n.Ide.modelo = 55;
            // The XML is expected to hold the CEP as digits only.
            n.Dest.End.xLgr = "RUA B"; n.Dest.End.CEP = "01310-100";
            n.Cobr.AddFat(new NFeFat { nFat = "F1", vOrig = 10, vLiq = 10 });
            n.Cobr.AddDup(new NFeDup { nDup = "001", dVenc = new DateTime(2024, 6, 10), vDup = 10 });

            Assert.True(n.Gerar());
            Assert.Contains("<nFat>F1</nFat>", n.XmlNfe);
            Assert.Contains("<CEP>01310100</CEP>", n.XmlNfe);
        }

        [Fact]
        public void LimparDados_e_novos_itens_imprimem_a_nota_nova()
        {
            var n = Nota();
            Assert.True(n.Gerar());
            // The path uses the key from the first Gerar. The test expects the rebuilt note to be
            // printed at that same path, so it relies on the key surviving LimparDados.
            string danfe = Path.Combine(Path.GetTempPath(), "DANFE-" + n.Retorno.ChaveAcesso + ".txt");
            var det = new NFeDet();
            det.Prod.cProd = "8"; det.Prod.CFOP = "5102"; det.Prod.qCom = 1; det.Prod.vUnCom = 25; det.Prod.vProd = 25; det.Imp.ICMS.CST = "102";

            // LimparDados runs before the new item and payment are added. The single product
            // checked afterwards shows that the earlier item is gone.
            n.LimparDados();
            n.AdcDet(det);
            n.AdcPag(new NFePag { tPag = 1, vPag = 25 });
            n.Total.ICMS.vProd = 25; n.Total.ICMS.vNF = 25;
            try
            {
                Assert.True(n.ImprimirDANFE());
                Assert.Contains("Valor total R$ 25.00", File.ReadAllText(danfe));
                Assert.Single(n.ListaProdutos);
            }
            finally { File.Delete(danfe); }
        }

        [Fact]
        public void ImprimirDANFE_depois_de_uma_montagem_que_falha_nao_imprime_a_anterior()
        {
            var n = Nota();
            Assert.True(n.Gerar());
            n.Ide.cUF = 0;

            Assert.False(n.Gerar());
            // After a failed build, ImprimirDANFE returns false instead of printing the note from
            // the earlier successful Gerar.
            Assert.False(n.ImprimirDANFE());
        }

        [Fact]
        public void CancelarNFe_registra_o_evento()
        {
            var n = Autorizada();
            string chave = n.Retorno.ChaveAcesso;

            // Cancellation is event type 110111, and 135 means the event was registered.
            var r = n.CancelarNFe(chave, Cnpj, "2024-05-10T11:00:00-03:00", "Venda cancelada pelo cliente", n.Retorno.Recibo, n.XmlNfe);

            Assert.Equal(135, r.cStat);
            Assert.False(string.IsNullOrEmpty(r.nProt));
            Assert.Contains("<tpEvento>110111</tpEvento>", r.XML);
        }

        [Fact]
        public void CancelarNFe_com_lote_rejeitado_traz_o_status_do_lote()
        {
            var n = Autorizada();

            // With the short justification "curta" and no XML, the batch gets 215 and no event XML
            // comes back.
            var r = n.CancelarNFe(n.Retorno.ChaveAcesso, Cnpj, "2024-05-10T11:00:00-03:00", "curta", n.Retorno.Recibo, "");

            Assert.Equal(215, r.cStat);
            Assert.Contains("Rejeição", r.xMotivo);
            Assert.True(string.IsNullOrEmpty(r.XML));
        }

        [Fact]
        public void Eventos_sem_conexao_trazem_a_mensagem_da_biblioteca()
        {
            var n = Autorizada();
            n.UFWebServices = null;

            var r = n.CancelarNFe(n.Retorno.ChaveAcesso, Cnpj, "", "Venda cancelada pelo cliente", n.Retorno.Recibo, "");

            Assert.Equal(-1, r.cStat);
            Assert.Contains("web service", r.xMotivo);
        }

        [Fact]
        public void CartaCorrecao_registra_a_correcao()
        {
            var n = Autorizada();

            var r = n.CartaCorrecao(n.XmlNfe, n.Retorno.ChaveAcesso, Cnpj, "1", "2024-05-10T11:00:00-03:00", "Endereco de entrega: Rua B, 2");

            Assert.Equal(135, r.cStat);
            Assert.Contains("<xCorrecao>Endereco de entrega: Rua B, 2</xCorrecao>", r.XML);
            // A second correction with the text "curta" is refused with 215.
            Assert.Equal(215, n.CartaCorrecao(n.XmlNfe, n.Retorno.ChaveAcesso, Cnpj, "1", "", "curta").cStat);
        }

        [Fact]
        public void EventoNFe_envia_o_tipo_do_evento()
        {
            var n = Autorizada();

            // CienciaOperacao maps to event type 210210, and the organ code "91" passed in reaches
            // cOrgao.
            var r = n.EventoNFe(n.Retorno.ChaveAcesso, Cnpj, DateTime.Now, "", "", TipoEventoEnum.CienciaOperacao, "91");

            Assert.Equal(135, r.cStat);
            Assert.Contains("<tpEvento>210210</tpEvento>", r.XML);
            Assert.Contains("<cOrgao>91</cOrgao>", r.XML);
        }

        [Fact]
        public void InutilizarNumeracao_homologa_a_faixa()
        {
            // The arguments are CNPJ, year "24", series "1", model "65", then the first and last
            // numbers of the range. The range lies above any nNF the counter in this class can
            // produce.
            var r = Nota().InutilizarNumeracao(Cnpj, "24", "1", "65", "999999990", "999999991", "Falha no sistema de numeracao");

            Assert.Equal(102, r.cStat);
            Assert.Equal(15, r.nProt.Length);
            Assert.Contains("<nNFIni>999999990</nNFIni>", r.XML);
        }

        [Fact]
        public void StatusServico_responde_em_operacao()
        {
            var r = Nota().StatusServico();

            Assert.Equal(107, r.cStat);
            Assert.Equal("Serviço em Operação", r.xMotivo);
        }

        [Fact]
        public void StatusServico_sem_ambiente_falha_na_inicializacao()
        {
            var n = Nota();
            // tpAmb 0 makes the service-status call fail, with a message about the environment.
            n.Ide.tpAmb = 0;

            var r = n.StatusServico();

            Assert.Equal(-1, r.cStat);
            Assert.Contains("ambiente", r.xMotivo);
        }

        [Fact]
        public void Consultas_por_chave_e_por_xml_trazem_o_protocolo()
        {
            var n = Autorizada();
            string chave = n.Retorno.ChaveAcesso;

            var porChave = n.ConsultarNF(chave);
            // The query by XML uses the processed XML returned after authorization.
            var porXml = n.ConsultarXMLNFe(n.RetornarXML());

            Assert.Equal(100, porChave.cStat);
            Assert.Equal(n.Retorno.Recibo, porChave.nProt);
            Assert.Equal(100, porXml.cStat);
            Assert.Contains("<chNFe>" + chave + "</chNFe>", porXml.XML);
        }

        [Fact]
        public void DistribuicaoDFe_lista_as_notas_contra_o_cnpj_e_baixa_o_xml()
        {
            // The recipient is "9" plus nine random digits plus "0001", 14 characters. Being new,
            // it has exactly one note sent against it.
            string destinatario = "9" + new Random().Next(100000000, 999999999) + "0001";
            var n = Autorizada(destinatario);

            var resumo = n.DistribuicaoDFe("SP", destinatario, "0", "");
            // With one record, index QuantidadeRegistros - 1 is 0. Asking at index
            // QuantidadeRegistros returns null.
            var doc = n.RetornarDadosDFe(resumo.QuantidadeRegistros - 1);
            var download = n.DownloadXML(n.Retorno.ChaveAcesso, destinatario);

            Assert.Equal(138, resumo.cStat);
            Assert.Equal(1, resumo.QuantidadeRegistros);
            Assert.Equal(n.Retorno.ChaveAcesso, doc.chNFe);
            Assert.Equal(Cnpj, doc.CNPJCPF);
            Assert.Equal(140, download.cStat);
            Assert.StartsWith("<nfeProc", download.XML);
            Assert.Null(n.RetornarDadosDFe(resumo.QuantidadeRegistros));
        }

        [Fact]
        public void Impressoes_gravam_o_danfe()
        {
            var n = Autorizada();
            // GetTempFileName creates both files. Because pdf is a file, using it as a folder in
            // the last SalvarPDF call has to throw.
            string pdf = Path.GetTempFileName(), porta = Path.GetTempFileName();
            string danfe = Path.Combine(Path.GetTempPath(), "DANFE-" + n.Retorno.ChaveAcesso + ".txt");
            try
            {
                Assert.True(n.ImprimirDANFE());
                Assert.True(n.SalvarPDF(pdf));
                Assert.True(n.ImprimirNFeESCPOS("", porta, 9600, "850"));

                Assert.Contains(n.Retorno.Recibo, File.ReadAllText(danfe));
                Assert.StartsWith("%PDF", File.ReadAllText(pdf));
                Assert.Contains("LOJA TESTE", File.ReadAllText(porta));
                Assert.ThrowsAny<Exception>(() => n.SalvarPDF(Path.Combine(pdf, "x", "y.pdf")));
            }
            finally { File.Delete(pdf); File.Delete(porta); File.Delete(danfe); }
        }
    }
}
