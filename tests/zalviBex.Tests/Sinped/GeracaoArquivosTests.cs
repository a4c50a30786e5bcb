/*
 * Fills SPED Fiscal and SINTEGRA objects from the Cybevia interop library, generates their files
 * and reads them back as ISO-8859-1 lines split on CRLF. The tests check field layout, record
 * order and the count records. Caminho resolves each file name beside the library's assembly,
 * where generation writes. Every test gets a fresh instance, so the constructor sets the culture
 * before each one. The error theory first deletes any earlier output, puts a folder in its place,
 * and removes that folder in finally so later generation can write again.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Cybevia.SINPED.Interop;
using Cybevia.SINPED.Interop.Classes.SINTEGRA;
using Cybevia.SINPED.Interop.Classes.SPED;
using Cybevia.SINPED.Interop.Enums;
using Xunit;

namespace zalviBex.Tests.Sinped
{
    /// <summary>
    /// SPED Fiscal and SINTEGRA generation. The tests share the native writer's buffer, so they stay
    /// in one class (run one after another). The files go where the library puts them: beside
    /// Cybevia.SINPED.Interop.dll.
    /// </summary>
    [Collection("SINPED")]
    public class GeracaoArquivosTests
    {
        /// <summary>The native writer reads the short dates as the program writes them, in pt-BR.</summary>
        public GeracaoArquivosTests()
        {
            // xUnit creates a new instance for each test, so this runs on the test's thread before
            // each test.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("pt-BR");
        }

        static string Caminho(string nome) => Path.Combine(Path.GetDirectoryName(typeof(SpedFiscal).Assembly.Location), nome);

        /// <summary>
        /// RemoveEmptyEntries drops the empty piece after the final CRLF.
        /// </summary>
        static string[] Linhas(string nome) =>
            File.ReadAllText(Caminho(nome), Encoding.GetEncoding("ISO-8859-1")).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

        [Fact]
        public void SpedFiscal_Gerar_GravaArquivoComBlocosEContagens()
        {
            var sped = new SpedFiscal();
            var r0000 = sped.Bloco0.Registro0000;
            // Written as 006 in record 0000, as the Util test checks.
            r0000.COD_VER = CodVerEnum.vlVersao105;
            r0000.DT_INI = new DateTime(2024, 3, 1);
            r0000.DT_FIN = new DateTime(2024, 3, 31);
            r0000.NOME = "Padaria São João";
            r0000.CNPJ = "12345678000195";
            r0000.UF = "PE";
            // Profile B is written as "B", and atOutros as "1".
            r0000.IND_PERFIL = IndPerfilEnum.pfPerfilB;
            r0000.IND_ATIV = IndAtivEnum.atOutros;
            sped.Bloco0.NovoRegistro0150().COD_PART = "C1";
            var r0200 = sped.Bloco0.NovoRegistro0200();
            r0200.COD_ITEM = "P1";
            r0200.TIPO_ITEM = TipoItemEnum.tiOutras;
            r0200.ALIQ_ICMS = 17m;

            var c100 = sped.BlocoC.NovoRegistroC100();
            c100.IND_OPER = IndOperEnum.tpSaidaPrestacao;
            c100.COD_MOD = "55";
            // sdCancelado becomes 02 in C100, tpNenhum becomes 9, and tfPorContaTerceiros becomes
            // 2.
            c100.COD_SIT = CodSitEnum.sdCancelado;
            c100.NUM_DOC = "10";
            c100.DT_DOC = c100.DT_E_S = new DateTime(2024, 3, 5);
            c100.VL_DOC = 150.5m;
            c100.IND_PGTO = IndPgtoEnum.tpNenhum;
            c100.IND_FRT = IndFrtEnum.tfPorContaTerceiros;
            sped.BlocoC.NovoRegistroC170().QTD = 2.5m;
            sped.BlocoC.NovoRegistroC190().VL_OPR = 150.5m;
            var c400 = sped.BlocoC.NovoRegistroC400();
            c400.COD_MOD = "2D";
            c400.ECF_MOD = "MP-4000";
            c400.ECF_FAB = "BE0123";
            c400.ECF_CX = "001";
            sped.BlocoC.NovoRegistroC405().NUM_COO_FIN = 42;
            sped.BlocoC.NovoRegistroC420().COD_TOT_PAR = "F1";
            sped.BlocoC.NovoRegistroC460().NUM_DOC = "41";
            sped.BlocoC.NovoRegistroC470().COD_ITEM = "P1";
            sped.BlocoC.NovoRegistroC490().CFOP = "5102";
            // With no data, block D holds only its opening and closing records, so D990 counts 2.
            sped.BlocoD.RegistroD001.IND_MOV = IndMovEnum.imSemDados;

            sped.BlocoE.NovoRegistroE100();
            var e110 = sped.BlocoE.NovoRegistroE110();
            e110.VL_TOT_DEBITOS = e110.VL_ICMS_RECOLHER = 25.5m;
            sped.BlocoE.NovoRegistroE116().VL_OR = 25.5m;
            sped.BlocoH.NovoRegistroH005().MOT_INV = MotInvEnum.miRegimePagamento;
            sped.BlocoH.NovoRegistroH010();
            sped.BlocoH.NovoRegistroH020();
            var r1010 = sped.Bloco1.NovoRegistro1010();
            r1010.IND_EXP = "S";
            r1010.IND_AER = r1010.IND_CART = r1010.IND_CCRF = r1010.IND_COMB = r1010.IND_EE = r1010.IND_FORM = r1010.IND_USINA = r1010.IND_VA = "N";

            // An empty string means the file was written.
            Assert.Equal("", sped.Gerar());
            var linhas = Linhas("SPED.txt");
            // A second run starts from a cleared writer and gives the same file.
            sped.Gerar();
            Assert.Equal(linhas, Linhas("SPED.txt"));

            // n copies of "0,00|", one for each decimal field left unset.
            string zeros(int n) => string.Concat(Enumerable.Repeat("0,00|", n));
            Assert.Equal("|0000|006|0|01032024|31032024|Padaria São João|12345678000195||PE|||||B|1|", linhas[0]);
            Assert.Contains("|0200|P1|||||99|||||17,00|", linhas);
            Assert.Contains("|C100|1|0||55|02||10||05032024|05032024|150,50|9|0,00|0,00|0,00|2||" + zeros(11), linhas);
            Assert.Contains("|C400|2D|MP-4000|BE0123|001|", linhas);
            Assert.Contains("|E110|25,50|" + zeros(10) + "25,50|0,00|0,00|", linhas);
            Assert.Contains("|1010|S|N|N|N|N|N|N|N|N|", linhas);
            // l[1] != '9' excludes 9990. The counts include opening and closing records, for
            // example C: C001, C100, C170, C190, C400, C405, C420, C460, C470, C490, C990 = 11,
            // and E: E001, E100, E110, E116, E990 = 5.
            Assert.Equal(new[] { "|0990|7|", "|C990|11|", "|D990|2|", "|E990|5|", "|G990|2|", "|H990|5|", "|1990|3|" },
                linhas.Where(l => l[1] != '9' && l.Substring(2, 3) == "990").ToArray());
            foreach (var l in linhas.Where(l => l.StartsWith("|9900|")))
            {
                // The split starts with an empty field, so campos[2] is the record code and
                // campos[3] is its stated count.
                var campos = l.Split('|');
                Assert.Equal(linhas.Count(x => x.StartsWith("|" + campos[2] + "|")), int.Parse(campos[3]));
            }
            // 9990 counts the lines from 9001 through the last line inclusive.
            Assert.Equal($"|9990|{linhas.Length - Array.IndexOf(linhas, "|9001|0|")}|", linhas[linhas.Length - 2]);
            Assert.Equal($"|9999|{linhas.Length}|", linhas.Last());
        }

        [Fact]
        public void Sintegra_GerarArquivo_GravaRegistrosDe126PosicoesComTotais()
        {
            var sintegra = new Sintegra();
            var r10 = sintegra.Registro10;
            r10.CNPJ = "12345678000195";
            r10.Inscricao = "123456789";
            r10.RazaoSocial = "Padaria São João";
            r10.Cidade = "Recife";
            r10.Estado = "PE";
            r10.DataInicial = "20240301";
            r10.DataFinal = "20240331";
            r10.CodigoConvenio = r10.NaturezaInformacoes = "3";
            r10.FinalidadeArquivo = "1";
            sintegra.Registro11.Endereco = "Rua da Aurora";
            sintegra.Registros50.Add(new Registro50 { DataDocumento = new DateTime(2024, 3, 5), Cfop = "5102", ValorContabil = 150.5m });
            sintegra.Registros54.Add(new Registro54 { Codigo = "P1", Quantidade = 2.5m });
            // Two days, each with its own 60M, 60A and 60D.
            for (int dia = 5; dia <= 6; dia++)
            {
                var data = new DateTime(2024, 3, dia);
                sintegra.Registros60M.Add(new Registro60M { Emissao = data, NumSerie = "BE0123", VendaBruta = 1234.56m });
                sintegra.Registros60A.Add(new Registro60A { Emissao = data, NumSerie = "BE0123", StAliquota = "1700" });
                sintegra.Registros60D.Add(new Registro60D { Emissao = data, NumSerie = "BE0123", Codigo = "P1" });
            }
            sintegra.Registros60R.Add(new Registro60R { MesAno = "032024", Codigo = "P1" });
            sintegra.Registros75.Add(new Registro75 { Codigo = "P1", Descricao = "Pão francês" });

            sintegra.GerarArquivo();
            var linhas = Linhas("SINTEGRA.txt");

            Assert.All(linhas, l => Assert.Equal(126, l.Length));
            // Each 60M is followed by the 60A and 60D of its own day.
            Assert.Equal(new[] { "10", "11", "50", "54", "60M05", "60A05", "60D05", "60M06", "60A06", "60D06", "60R", "75", "90" },
                linhas.Select(l => l[0] != '6' ? l.Substring(0, 2) : l[2] == 'R' ? "60R" : l.Substring(0, 3) + l.Substring(9, 2)));
            // From position 107: start date, end date, then CodigoConvenio, NaturezaInformacoes
            // and FinalidadeArquivo.
            Assert.Equal("2024030120240331331", linhas[0].Substring(107));
            // linhas[4] is the first 60M. VendaBruta 1234.56 is written in cents over 16 digits.
            Assert.Equal("0000000000123456", linhas[4].Substring(57, 16));
            // Record 90: CNPJ, inscription padded to 14, then type and 8-digit count pairs. 60
            // counts 7 (two 60M, two 60A, two 60D, one 60R), and 99 counts all 13 lines.
            Assert.Equal("9012345678000195123456789     " + "5000000001" + "5400000001" + "6000000007" + "7500000001" + "9900000013",
                linhas.Last().Substring(0, 80));
            // The last character is the number of type 90 records.
            Assert.Equal('1', linhas.Last()[125]);
        }

        [Theory]
        [InlineData("SPED.txt")]
        [InlineData("SINTEGRA.txt")]
        public void Gerar_ArquivoQueNaoPodeSerGravado_LancaOErroDoComponente(string nome)
        {
            // A folder in the file's place: the writer can't open the file and answers with an error.
            File.Delete(Caminho(nome));
            Directory.CreateDirectory(Caminho(nome));
            try
            {
                // The cast gives the conditional one type, Action.
                Action gerar = nome == "SPED.txt" ? () => new SpedFiscal().Gerar() : (Action)new Sintegra().GerarArquivo;
                // Assert.Throws requires exactly Exception, not a subclass.
                Assert.StartsWith("Erro ao gravar", Assert.Throws<Exception>(gerar).Message);
            }
            finally
            {
                Directory.Delete(Caminho(nome));
            }
        }

        [Fact]
        public void Util_CodVerToString_DaOCodigoDaVersao()
        {
            Assert.Equal("006", Cybevia.SINPED.Interop.Util.CodVerToString(CodVerEnum.vlVersao105));
        }
    }
}
