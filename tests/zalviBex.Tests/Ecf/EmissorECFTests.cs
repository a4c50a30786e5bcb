/*
 * Drives a CaixaECF in a throwaway program folder through sales, cancellations, X and Z reports
 * and file exports, then checks its counters, the printer's memory file and the exported files.
 * Each test builds and disposes its own PastaPrograma, so no caixa state passes from one test to
 * the next. Iniciar must run before any other call on the caixa. Documento reads what was printed
 * for one COO, Campo cuts fixed-width fields out of records, and EadConfere checks each signed
 * file with the key kept in the folder. The last two tests drive PAF directly, without a caixa.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Xunit;
using zalviBex.Tests.Dados;

namespace zalviBex.Tests.Ecf
{
    /// <summary>
    /// The ECF emitter's jobs (EmissorECF over the ACBr and Cybevia.PAF stand-ins) and the PAF-ECF
    /// records (PAF.cs). One class, so the tests that reach the native PAF library run one at a time.
    /// </summary>
    public class EmissorECFTests
    {
        /// <summary>
        /// The files are read and written as ISO-8859-1, which maps each byte to exactly one char,
        /// so a char index in the text is also a byte offset in the raw file; EadConfere relies on
        /// this.
        /// </summary>
        private static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");

        /// <summary>
        /// Does the two steps that most tests need; the no-printer test makes these calls itself so
        /// it can pass semImpressora.
        /// </summary>
        private static CaixaECF Iniciar(PastaPrograma pasta)
        {
            CaixaECF caixa = pasta.Iniciar<CaixaECF>();
            caixa.Iniciar();
            return caixa;
        }

        /// <summary>The lines printed on the document with that COO (the printer's memory file).</summary>
        private static string[] Documento(PastaPrograma pasta, string coo)
        {
            // int.Parse drops the COO's leading zeros, so "000012" looks for "Doc=12|". The header
            // line is skipped and the "L=" lines after it are kept with the prefix removed. If no
            // document matches, the result is empty; if the file is missing, this throws.
            return File.ReadAllLines(Path.Combine(pasta.Pasta, "ECF_COM1.txt"), Latin1)
                .SkipWhile(l => !l.StartsWith("Doc=" + int.Parse(coo) + "|")).Skip(1)
                .TakeWhile(l => l.StartsWith("L=")).Select(l => l.Substring(2)).ToArray();
        }

        /// <summary>
        /// Checks the EAD line that ends a file against the public half of the key in the
        /// program folder: RSA/PKCS#1 over the MD5 of every byte before that line.
        /// </summary>
        private static bool EadConfere(PastaPrograma pasta, string arquivo)
        {
            byte[] dados = File.ReadAllBytes(arquivo);
            string texto = Latin1.GetString(dados);
            // Trailing CR/LF is trimmed first so that a final newline does not make an empty last
            // line. p is the start of the EAD line (0 if the file has one line) and, through
            // Latin1, the number of bytes that were signed.
            int p = texto.TrimEnd('\r', '\n').LastIndexOf('\n') + 1;
            string ead = texto.Substring(p).Trim();
            // The hex after "EAD" becomes the signature, two chars per byte: "EADA1B2" gives {
            // 0xA1, 0xB2 }. Integer division drops an odd trailing char.
            byte[] assinatura = Enumerable.Range(0, (ead.Length - 3) / 2).Select(i => Convert.ToByte(ead.Substring(3 + 2 * i, 2), 16)).ToArray();
            using (var rsa = new RSACryptoServiceProvider())
            {
                // The XML holds the full key pair; exporting without private parameters and
                // importing them back leaves only the public half for the check.
                rsa.FromXmlString(File.ReadAllText(Path.Combine(pasta.Pasta, "ACBrEAD.key")));
                RSAParameters publica = rsa.ExportParameters(false);
                rsa.ImportParameters(publica);
                // The prefix test fails first on a file whose last line is not an EAD line.
                // VerifyData then hashes the first p bytes with MD5 and checks the PKCS#1 v1.5
                // signature.
                return ead.StartsWith("EAD") && rsa.VerifyData(dados.Take(p).ToArray(), "MD5", assinatura);
            }
        }

        [Fact]
        public void VendaComItemCanceladoSaiNoCupomEOCOOFicaNaVenda()
        {
            using (var pasta = new PastaPrograma())
            {
                // Sells rice at 20.00 and beans at 15.00, then cancels the rice item; the 15.00
                // total below is 35.00 minus 20.00.
                var venda = Iniciar(pasta).Vender(cancelarArroz: true);

                Assert.Equal("1 2", venda["Sequencias"]);
                Assert.Equal(venda["NumCOO"], venda["COO"]);
                Assert.Equal(venda["NumSerie"], venda["SerieECF"]);
                string[] cupom = Documento(pasta, venda["COO"]);
                Assert.Contains("001 1 Arroz 5kg", cupom);
                Assert.Contains("002 2 Feijao 1kg", cupom);
                Assert.Contains(cupom, l => l.StartsWith("CANCELAMENTO ITEM 001") && l.EndsWith("-20.00"));
                Assert.Contains(cupom, l => l.StartsWith("TOTAL R$") && l.EndsWith(" 15.00"));
            }
        }

        [Fact]
        public void CancelarUltimaVendaEmiteOCancelamentoDoCupomUmaVezSo()
        {
            using (var pasta = new PastaPrograma())
            {
                CaixaECF caixa = Iniciar(pasta);
                string coo = caixa.Vender(cancelarArroz: false)["COO"];

                // The cancellation is a document of its own, so the COO moves up by one and that
                // document names the cancelled COO.
                caixa.CancelarUltimaVenda();

                var contadores = caixa.Contadores();
                Assert.Equal(int.Parse(coo) + 1, int.Parse(contadores["COO"]));
                Assert.Contains("COO do cupom cancelado: " + coo, Documento(pasta, contadores["COO"]));
                // The whole sale, 20.00 plus 15.00, is counted as cancelled because no item was
                // cancelled before.
                Assert.Equal("35.00", contadores["Cancelamentos"]);
                Assert.Contains("NC " + contadores["COO"], caixa.DocumentosGravados());
                // A second call must throw, so the sale's cancellation is printed only once.
                Assert.Throws<Exception>(() => caixa.CancelarUltimaVenda());
            }
        }

        [Fact]
        public void ReducaoZPendenteGravaR02R03EAvancaOCRZ()
        {
            using (var pasta = new PastaPrograma())
            {
                CaixaECF caixa = Iniciar(pasta);
                caixa.Vender(cancelarArroz: true);
                Assert.Equal("False", caixa.Contadores()["ReducaoZPendente"]);
                // Moves the day on, so the open day's sales now need a Z reduction.
                caixa.PassarDia();
                Assert.Equal("True", caixa.Contadores()["ReducaoZPendente"]);

                Assert.Empty(caixa.ReducaoZ());

                var contadores = caixa.Contadores();
                Assert.Equal("1", contadores["CRZ"]);
                Assert.Equal("False", contadores["ReducaoZPendente"]);
                Assert.Equal("0.00", contadores["VendaBruta"]);
                // The movement date is yesterday because of PassarDia. The gross 35.00 is split
                // into the 15.00 sold and the 20.00 cancelled item.
                Assert.Equal(new[] { "CRZ 1 COO " + contadores["COO"] + " movimento " + DateTime.Today.AddDays(-1).ToString("yyyyMMdd")
                    + " bruta 35.00 | 01T1800=15.00 Can-T=20.00" }, caixa.ReducoesGravadas());
            }
        }

        [Fact]
        public void LeituraXImprimeSemZerarODiaENaoComCupomAberto()
        {
            using (var pasta = new PastaPrograma())
            {
                CaixaECF caixa = Iniciar(pasta);
                caixa.Vender(cancelarArroz: false);
                var antes = caixa.Contadores();

                caixa.LeituraX();

                var depois = caixa.Contadores();
                // The X report prints one document, but the CRZ and the day's gross sales stay as
                // they were.
                Assert.Equal(int.Parse(antes["COO"]) + 1, int.Parse(depois["COO"]));
                Assert.Equal(antes["CRZ"], depois["CRZ"]);
                Assert.Equal("35.00", depois["VendaBruta"]);
                Assert.Contains("LEITURA X", Documento(pasta, depois["COO"]));
                caixa.AbrirVenda();
                // While a sale is open, the X report must be refused.
                Assert.Throws<Exception>(() => caixa.LeituraX());
            }
        }

        [Fact]
        public void EspelhosEArquivoMFSaemAssinadosEAAssinaturaFalhaAposAlteracao()
        {
            using (var pasta = new PastaPrograma())
            {
                CaixaECF caixa = Iniciar(pasta);
                caixa.Vender(cancelarArroz: false);
                // The Z reduction comes first so that the LMFC export has a CRZ 0001 line.
                caixa.ReducaoZ();

                string mfd = caixa.Gerar("MFD");
                foreach (string arquivo in new[] { mfd, caixa.Gerar("LMFC"), caixa.Gerar("LMFS"), caixa.Gerar("Cotepe") })
                    Assert.True(EadConfere(pasta, arquivo), arquivo);
                Assert.Contains("001 1 Arroz 5kg", File.ReadAllLines(mfd));
                Assert.Contains(File.ReadAllLines(caixa.Gerar("LMFC")), l => l.StartsWith("CRZ 0001 COO "));
                // Only checked for content; the MF file is not put through EadConfere.
                Assert.True(new FileInfo(caixa.Gerar("MF")).Length > 0);

                // Changing one digit keeps the length but changes the signed bytes, so the MD5 and
                // therefore the signature no longer match.
                File.WriteAllText(mfd, File.ReadAllText(mfd, Latin1).Replace("Arroz 5kg", "Arroz 9kg"), Latin1);
                Assert.False(EadConfere(pasta, mfd));
            }
        }

        private static string Campo(string registro, int inicio, int tamanho)
        {
            // The offset is zero-based with a fixed width, and padding is trimmed; a record
            // shorter than inicio + tamanho throws.
            return registro.Substring(inicio, tamanho).Trim();
        }

        [Fact]
        public void RegistrosPAFECFSaemNaOrdemEAssinadosEExigemOR01()
        {
            using (var pasta = new PastaPrograma())
            {
                CaixaECF caixa = Iniciar(pasta);
                string coo = caixa.Vender(cancelarArroz: true)["COO"];
                // Supplies the DAV that the D2 and D3 records come from.
                caixa.GravarDAV();
                caixa.ReducaoZ();
                string cooZ = caixa.Contadores()["COO"];

                // Export is refused until an R01 record exists, and the message names R01.
                Exception erro = Assert.Throws<Exception>(() => caixa.Gerar("PAF"));
                Assert.Contains("R01", erro.Message);

                caixa.GravarR01();
                string arquivo = caixa.Gerar("PAF");

                Assert.True(EadConfere(pasta, arquivo));
                string[] linhas = File.ReadAllLines(arquivo, Latin1);
                // Distinct keeps the order of first appearance, so this checks both which record
                // types appear and their order. R records are keyed by three chars, the signature
                // line by "EAD" and the others by two chars.
                Assert.Equal(new[] { "U1", "A2", "P2", "E2", "D2", "D3", "R01", "R02", "R03", "R04", "R05", "R06", "R07", "EAD" },
                    linhas.Select(l => l.StartsWith("R") ? l.Substring(0, 3) : l.StartsWith("EAD") ? "EAD" : l.Substring(0, 2)).Distinct());
                string hoje = DateTime.Today.ToString("yyyyMMdd");

                // R02: CRZ, COO, CRO, movement date, gross sales
                string r02 = linhas.Single(l => l.StartsWith("R02"));
                // Amounts are in cents, zero-padded: 35.00 gives "00000000003500" in 14 digits.
                // The COO is padded to 9 digits.
                Assert.Equal(new[] { "000001", cooZ.PadLeft(9, '0'), hoje, "00000000003500" },
                    new[] { Campo(r02, 46, 6), Campo(r02, 52, 9), Campo(r02, 67, 8), Campo(r02, 89, 14) });
                // The 15.00 sold goes in a 13-digit field as "0000000001500".
                Assert.Contains(linhas, l => l.StartsWith("R03") && Campo(l, 52, 7) == "01T1800" && Campo(l, 59, 13) == "0000000001500");

                // R04: COO, start date, subtotal, total, cancelled flag
                string r04 = linhas.Single(l => l.StartsWith("R04"));
                // The coupon itself was not cancelled, so its flag is N even though one of its
                // items was.
                Assert.Equal(new[] { coo.PadLeft(9, '0'), hoje, "00000000001500", "00000000001500", "N" },
                    new[] { Campo(r04, 55, 9), Campo(r04, 64, 8), Campo(r04, 72, 14), Campo(r04, 114, 14), Campo(r04, 128, 1) });

                // R05: item number, code, description, quantity, total, cancelled flag
                Assert.Equal(new[] { "001|1|Arroz 5kg|0001000|00000000002000|S", "002|2|Feijao 1kg|0002000|00000000001500|N" },
                    linhas.Where(l => l.StartsWith("R05")).Select(l => string.Join("|", Campo(l, 64, 3), Campo(l, 67, 14), Campo(l, 81, 100),
                        Campo(l, 181, 7), Campo(l, 215, 14), Campo(l, 236, 1))));

                // R06: COO and name of the documents the printer events recorded
                Assert.Contains(linhas, l => l.StartsWith("R06") && Campo(l, 46, 9) == coo.PadLeft(9, '0') && Campo(l, 71, 2) == "CM");

                // D2: DAV number, date, total, customer and document
                string d2 = linhas.Single(l => l.StartsWith("D2"));
                // The DAV total 15.00 is written in 8 digits as "00001500".
                Assert.Equal(new[] { "DAV0000000042", hoje, "00001500", "Maria Silva", "00012345678909" },
                    new[] { Campo(d2, 93, 13), Campo(d2, 106, 8), Campo(d2, 144, 8), Campo(d2, 164, 40), Campo(d2, 204, 14) });

                // R01: the program's period, day first as the pt-BR short date gives it
                string r01 = linhas.Single(l => l.StartsWith("R01"));
                // Takes the 16 chars that end four chars before the record's end.
                Assert.Equal("2020010520300105", r01.Substring(r01.Length - 20, 16));

                // A second printer on the server adds its R01 only; a product sold without a unit goes as UN.
                caixa.GravarImpressora();
                caixa.GravarVendaSemUnidade();
                linhas = File.ReadAllLines(caixa.Gerar("PAF"), Latin1);
                // The second printer adds one R01; the sale with no unit adds one R04 (and its
                // R05). There is still one U1 and one R02.
                Assert.Equal(new[] { 1, 2, 1, 2 }, new[] { "U1", "R01", "R02", "R04" }.Select(r => linhas.Count(l => l.StartsWith(r))));
                // Product code 3 was sold with no unit and is written with "UN" in the unit field.
                Assert.Contains(linhas, l => l.StartsWith("R05") && Campo(l, 67, 14) == "3" && Campo(l, 188, 3) == "UN");
            }
        }

        [Fact]
        public void SemImpressoraConfiguradaAVendaSegueSemCupom()
        {
            using (var pasta = new PastaPrograma())
            {
                CaixaECF caixa = pasta.Iniciar<CaixaECF>();
                // With no printer configured, the same sale steps must run without error.
                caixa.Iniciar(semImpressora: true);

                caixa.AbrirVenda();
                caixa.CancelarVenda();
                caixa.AbrirVenda();
                caixa.FecharVenda();

                // No memory file exists, so no step printed anything.
                Assert.False(File.Exists(Path.Combine(pasta.Pasta, "ECF_COM1.txt")));
            }
        }

        [Fact]
        public void FormaDePagamentoDesconhecidaNoECFEhRecusada()
        {
            using (var pasta = new PastaPrograma())
            {
                CaixaECF caixa = Iniciar(pasta);
                caixa.AbrirVenda();

                Assert.Equal("01", caixa.IndiceFormaPagamento("dinheiro"));
                // A form with no index on the printer gives null and no exception.
                Assert.Null(caixa.IndiceFormaPagamento("PIX"));
                // The unknown form is named in upper case in the message, whatever case was
                // passed.
                Assert.Contains("( PIX )", Assert.Throws<Exception>(() => caixa.EfetuarPagamento("Pix")).Message);
                // An empty name fails with its own message, not the unknown-form one.
                Assert.Contains("Não foi informada", Assert.Throws<Exception>(() => caixa.EfetuarPagamento("")).Message);
                caixa.EfetuarPagamento("Dinheiro");
            }
        }

        [Fact]
        public void ListaMD5PeloPAF()
        {
            // A unique folder for each run; it is removed in finally, even when an assertion
            // fails.
            string pasta = Path.Combine(Path.GetTempPath(), "zalviBex-md5-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            try
            {
                string lista = Path.Combine(pasta, "ListaMD5.txt");
                PAF paf = new PAF();
                paf.Inicializar();
                paf.RegisterCompany("12345678000195", "111222333", "", "Mercado Teste Ltda", "SP");
                paf.RegisterFileHash("zalviBex.exe", "70C167F24A8815FD9727F62473AC46F0");
                paf.RegisterFileHash("PafNFCe.dll", "0123456789ABCDEF0123456789ABCDEF");
                paf.ExportarTXT_N(lista);

                string[] linhas = File.ReadAllLines(lista);
                // N1 and N2 come first, then one N3 per registered file, then N9.
                Assert.Equal(new[] { "N1", "N2", "N3", "N3", "N9" }, linhas.Select(l => l.Substring(0, 2)));
                Assert.StartsWith("N112345678000195111222333", linhas[0]);
                // The file name takes 50 chars at offset 2 and the hash 32 chars at offset 52.
                Assert.Equal("zalviBex.exe|70C167F24A8815FD9727F62473AC46F0", Campo(linhas[2], 2, 50) + "|" + Campo(linhas[2], 52, 32));
                // The trailing six digits of N9 match the two N3 records.
                Assert.Equal("000002", linhas[4].Substring(linhas[4].Length - 6));
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }

        [Fact]
        public void ExportacaoDoPAFQueFalhaViraExcecao()
        {
            PAF paf = new PAF();
            paf.Inicializar();
            // The GUID folder is never created, so the export cannot write the file and the
            // library's error is raised as an Exception.
            Exception erro = Assert.Throws<Exception>(() => paf.ExportarTXT(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "PAF_ECF.txt")));
            Assert.StartsWith("PAF-ECF: ERRO:", erro.Message);
        }
    }
}
