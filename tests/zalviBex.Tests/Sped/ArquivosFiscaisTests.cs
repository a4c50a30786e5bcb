/*
 * Integration tests that store one month of sales and invoices in the program's SQLite database,
 * run the SPED Fiscal and SINTEGRA generators, and check the written lines field by field. Each
 * test gets a VendasDoPeriodo through PastaPrograma.Iniciar. Because VendasDoPeriodo derives from
 * MarshalByRefObject, its calls run in the AppDomain that created it, and only the string array of
 * lines comes back. Each Gerar method first stores the data with Gravar, then calls the generator,
 * then reads the output file back. The data holds a cancelled sale, a cancelled item, a cancelled
 * invoice and an April sale, so the expected totals prove each one is left out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Cybevia.SINPED.Interop.Classes.SPED;
using Xunit;
using zalviBex.Enums;
using zalviBex.Modelos;
using zalviBex.Tests.Dados;
using zalviBex.Util;

namespace zalviBex.Tests.Sped
{
    /// <summary>
    /// The SPED Fiscal and SINTEGRA jobs, as frmRelatorios runs them: the sales of March 2024 in
    /// the program's SQLite database, the file generated through SPEDUtil/SINTEGRAUtil and read
    /// back. The sales hold a cancelled sale, a cancelled item and a sale of April, which no record
    /// may count. In the SINPED collection, as the native writer keeps one buffer.
    /// </summary>
    [Collection("SINPED")]
    public class ArquivosFiscaisTests
    {
        [Fact]
        public void SpedFiscalDoPeriodoTrazAsReducoesCuponsEItensDasVendas()
        {
            using (var pasta = new PastaPrograma())
            {
                var linhas = pasta.Iniciar<VendasDoPeriodo>().GerarSped();

                // Layout "017", purpose "0" and profile "A" come from the arguments of GerarSped.
                // The period 01032024 to 31032024 comes from Inicio and Fim, the company fields
                // come from the Configuracao saved in Gravar, and 2611606 is the IBGE code of the
                // saved city.
                Assert.StartsWith("|0000|017|0|01032024|31032024|Padaria Sao Joao Ltda|12345678000195||PE|123456789|2611606|||A|1|", linhas[0]);
                // The participant (COD_PAIS is a hidden value), the unit and the items sold.
                var r0150 = linhas.Single(l => l.StartsWith("|0150|")).Split('|');
                // A line starts with '|', so Split leaves an empty string at index 0, index 1
                // holds the record type and index 2 the first field. Here 2 is the participant
                // code, 3 the name, 5 the CNPJ and 6 the CPF. The CPF is empty because the
                // customer is a legal person.
                Assert.Equal(new[] { "1", "Mercado Boa Vista", "11222333000181", "" }, new[] { r0150[2], r0150[3], r0150[5], r0150[6] });
                Assert.Contains("|0190|UN|Unidade|", linhas);
                // Take(9) keeps the leading empty string plus eight fields, so Join rebuilds the
                // prefix of each 0200 line. Only the two products appear, in Id order.
                Assert.Equal(new[] { "|0200|1|Pao|7890000000017||UN|00|19059020", "|0200|2|Cafe|7890000000024||UN|00|09012100" },
                    linhas.Where(l => l.StartsWith("|0200|")).Select(l => string.Join("|", l.Split('|').Take(9))));
                // The invoice is found by the substring "|123|". The fields checked are operation
                // 1, own issue 0, participant 1, situation 00, number, issue date and document
                // value. The value 40,00 uses a decimal comma because the culture is pt-BR.
                var c100 = linhas.Single(l => l.StartsWith("|C100|") && l.Contains("|123|")).Split('|');
                Assert.Equal(new[] { "1", "0", "1", "00", "123", "10032024", "40,00" }, new[] { c100[2], c100[3], c100[4], c100[6], c100[8], c100[10], c100[12] });
                // The cancelled invoice: situation 02 with its key, and no values.
                var c100c = linhas.Single(l => l.StartsWith("|C100|") && l.Contains("|124|")).Split('|');
                // Invoice 124 was stored with ValorNota 30. Its C100 must still show 0,00, an
                // empty participant and only its key.
                Assert.Equal(new[] { "02", "26240312345678000195550010000001241000001240", "0,00", "" }, new[] { c100c[6], c100c[9], c100c[12], c100c[4] });
                // The invoice's two items share CST, CFOP and rate: one C190 sums them.
                Assert.Equal(new[] { "|C190|000|5102|17,00|40,00|40,00|6,80|0,00|0,00|0,00|0,00||" }, linhas.Where(l => l.StartsWith("|C190|")));

                // Each reduction holds only the coupons of its own day, without the cancelled item,
                // and the C490 sums of those items.
                var esperadas = new[]
                {
                    "|C400|2D|MP-4000|BE0123|",
                    "|C405|05032024|1|10|100|",
                    "|C420|T1700|10,00|||",
                    "|C460||00|95|05032024|",
                    "|C470|1|2,000|0,000|UN|10,00|000|5102|17,00|0,00|0,00|",
                    "|C490|000|5102|17,00|10,00|10,00|1,70||",
                    "|C405|06032024|1|11|110|",
                    "|C420|T1700|20,00|||",
                    "|C460||00|105|06032024|",
                    "|C470|1|1,000|0,000|UN|5,00|000|5102|17,00|0,00|0,00|",
                    "|C470|2|1,000|0,000|UN|15,00|000|5102|17,00|0,00|0,00|",
                    "|C490|000|5102|17,00|20,00|20,00|3,40||",
                };
                // The slice runs from the first C400 up to, but not including, C990, so the
                // C100/C170/C190 lines are out. The exact length proves no extra reduction, coupon
                // or item slipped in. Day 5 counts only the 2 × 5 = 10 of bread, with ICMS 1,70,
                // because the 20 of coffee is cancelled. Day 6 counts sale 105 (5 + 15 = 20, ICMS
                // 3,40) and leaves out the cancelled sale 106. The reduction with CRZ 12, dated 2
                // April, has no C405.
                var blocoC = linhas.SkipWhile(l => !l.StartsWith("|C400|")).TakeWhile(l => !l.StartsWith("|C990|")).ToArray();
                Assert.Equal(esperadas.Length, blocoC.Length);
                // StartsWith lets each line carry fields after the checked prefix.
                for (int i = 0; i < esperadas.Length; i++)
                    Assert.StartsWith(esperadas[i], blocoC[i]);
                // One E116 per day with sales in the period.
                Assert.Equal(2, linhas.Count(l => l.StartsWith("|E116|")));
                // The count in 9999 must equal every line of the file, the 9999 line itself
                // included.
                Assert.Equal($"|9999|{linhas.Length}|", linhas.Last());
            }
        }

        [Fact]
        public void SintegraDoPeriodoTrazAsReducoesEOsProdutosVendidos()
        {
            using (var pasta = new PastaPrograma())
            {
                var linhas = pasta.Iniciar<VendasDoPeriodo>().GerarSintegra();

                // Record 10 begins with "10", the 14-digit CNPJ and the IE padded with spaces to
                // 14 characters, then the company name. 2 + 14 + 14 + 21 = 51 characters are
                // checked.
                Assert.Equal("1012345678000195123456789     Padaria Sao Joao Ltda", linhas[0].Substring(0, 51));
                // From position 107 come the start and end dates, then the three codes "3", "3"
                // and "1" passed by GerarSintegra.
                Assert.Equal("2024030120240331331", linhas[0].Substring(107));
                // By day (the ECF serial left aside): 60M up to the CRZ, 60A, 60D up to the value
                // plus its rate; 60R up to the value.
                string Registro(string l) =>
                    l.StartsWith("60M") ? l.Substring(0, 11) + l.Substring(31, 23) : l.StartsWith("60A") ? l.Substring(0, 11) :
                    l.StartsWith("60D") ? l.Substring(0, 11) + l.Substring(31, 43) + "|" + l.Substring(90, 4) : l.Substring(0, 52);
                // Registro trims each 60 line to the checked parts. 60R lines fall to the last
                // branch and keep their first 52 characters. The 60M parts carry each day's stored
                // COOInicial, COO and CRZ (90/100/10, then 101/110/11). Day 5's 60D holds bread
                // only, quantity 2 as 0000000002000 and 10,00 as 1000, at rate 1700. The 60R lines
                // sum the month per product: bread 2 + 1 = 3 for 10 + 5 = 15, and coffee 1 for 15.
                // The April sale adds to neither.
                Assert.Equal(new[]
                {
                    "60M20240305" + "0002D000090000100000010",
                    "60A20240305",
                    "60D20240305" + "1".PadRight(14) + "0000000002000" + "0000000000001000|1700",
                    "60M20240306" + "0002D000101000110000011",
                    "60A20240306",
                    "60D20240306" + "1".PadRight(14) + "0000000001000" + "0000000000000500|1700",
                    "60D20240306" + "2".PadRight(14) + "0000000001000" + "0000000000001500|1700",
                    "60R032024" + "1".PadRight(14) + "0000000003000" + "0000000000001500",
                    "60R032024" + "2".PadRight(14) + "0000000001000" + "0000000000001500",
                }, linhas.Where(l => l.StartsWith("60")).Select(Registro));
                Assert.StartsWith("90", linhas.Last());
            }
        }
    }

    /// <summary>
    /// Runs in the program folder's AppDomain: opens the local database as the program does,
    /// stores the company, products, fiscal printer, reductions, sales and an invoice of the
    /// period, then generates a file and returns its lines.
    /// </summary>
    public class VendasDoPeriodo : MarshalByRefObject
    {
        /// <summary>
        /// The period passed to both generators. Gravar also dates the reductions from Inicio.
        /// </summary>
        static readonly DateTime Inicio = new DateTime(2024, 3, 1), Fim = new DateTime(2024, 3, 31);

        /// <summary>
        /// The arguments "017", "0" and "A" reappear in the 0000 record checked by the test.
        /// </summary>
        public string[] GerarSped()
        {
            Gravar();
            SPEDUtil.GerarVendasPeriodo(Inicio, Fim, "017", "0", "A");
            return Ler("SPED.txt");
        }

        /// <summary>
        /// The arguments "3", "3" and "1" reappear at the end of record 10.
        /// </summary>
        public string[] GerarSintegra()
        {
            Gravar();
            SINTEGRAUtil.GerarVendasPeriodo(Inicio, Fim, "3", "3", "1");
            return Ler("SINTEGRA.txt");
        }

        /// <summary>
        /// The generators write into the folder of the assembly that holds SpedFiscal, and the file
        /// is read back as ISO-8859-1.
        /// </summary>
        static string[] Ler(string nome) =>
            File.ReadAllLines(Path.Combine(Path.GetDirectoryName(typeof(SpedFiscal).Assembly.Location), nome), Encoding.GetEncoding("ISO-8859-1"));

        /// <summary>
        /// Everything is saved in one session and one transaction, committed at the end. An
        /// exception before Commit disposes the transaction without committing it. The culture has
        /// to be set before any data is written.
        /// </summary>
        static void Gravar()
        {
            // The program runs in pt-BR (Program.Main), the culture of the dates the writer reads.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("pt-BR");
            Info.CarregarInformacoes();
            DadosConexao dados = AppInfo.ConexaoLocal;
            dados.InicializarConexao(true);
            dados.Factory.Update();
            using (var s = dados.Factory.OpenSession(true))
            using (var t = s.BeginTransaction())
            {
                // The same city is referenced by the company and the customer.
                var recife = new Cidade { Nome = "Recife", CodigoIbge = "2611606", UF = "PE" };
                s.Save(recife);
                s.Save(new Configuracao { RazaoSocial = "Padaria Sao Joao Ltda", NomeFantasia = "Padaria Sao Joao", CNPJ_CPF = "12345678000195",
                    IE_RG = "123456789", UF = "PE", Cidade = recife, Logradouro = "Rua da Aurora", Numero = "10", Bairro = "Boa Vista", CEP = "50050000" });
                var un = new Unidade { Sigla = "UN", Descricao = "Unidade" };
                s.Save(un);
                var pao = new Produto { Id = 1, Descricao = "Pao", CodigoBarra = "7890000000017", Unidade = un, NCM = "19059020", TipoMercadoria = "00" };
                var cafe = new Produto { Id = 2, Descricao = "Cafe", CodigoBarra = "7890000000024", Unidade = un, NCM = "09012100", TipoMercadoria = "00" };
                s.Save(pao);
                s.Save(cafe);
                s.Save(new PAF_Impressora { Serie = "BE0123", Marca = "Bematech", Modelo = "MP-4000" });
                // Day 33 gives Inicio.AddDays(32), which is 2 April and outside the period. Each
                // reduction gets one R03 with totalizer T1700 holding the day's total, and
                // GrandeTotal is 1000 plus that total.
                foreach (var (dia, crz, cooIni, coo, total) in new[] { (5, "10", "90", "100", 10m), (6, "11", "101", "110", 20m), (33, "12", "111", "120", 15m) })
                {
                    var r02 = new PAF_R02 { SerieECF = "BE0123", CRZ = crz, CRO = "1", COO = coo, COOInicial = cooIni, COOFinal = coo,
                        DataMovimento = Inicio.AddDays(dia - 1), VendaBruta = total, GrandeTotal = 1000m + total };
                    s.Save(r02);
                    s.Save(new PAF_R03 { R02 = r02, SerieECF = "BE0123", CRZ = crz, TotalizadorParcial = "T1700", ValorAcumulado = total });
                }

                // Coupon 95 has bread 2 × 5 and a cancelled coffee of 20, so its ValorLiquido is
                // 10.
                Vender(s, 5, "95", StatusVendaEnum.Finalizada, (pao, 2m, 5m, false), (cafe, 1m, 20m, true));
                Vender(s, 6, "105", StatusVendaEnum.Finalizada, (pao, 1m, 5m, false), (cafe, 1m, 15m, false));
                // This sale is saved with status Cancelada, so none of its 15 may show up in any
                // record.
                Vender(s, 6, "106", StatusVendaEnum.Cancelada, (pao, 3m, 5m, false));
                Vender(s, 33, "115", StatusVendaEnum.Finalizada, (cafe, 1m, 15m, false));

                var cliente = new Correntista { TipoPessoa = TipoPessoaEnum.Juridica, RazaoSocial = "Mercado Boa Vista", CPF_CNPJ = "11222333000181", Cidade = recife };
                s.Save(cliente);
                // The items sum to 2 × 5 + 2 × 15 = 40 with ICMS 1,70 + 5,10 = 6,80. These are the
                // values the single C190 must show.
                var nota = new NotaFiscal { Numero = "123", Modelo = "55", Status = StatusNotaFiscalEnum.Enviada, Tipo = "Saida", TipoEmissao = "Eletronica",
                    DataEmissao = new DateTime(2024, 3, 10), Cliente = cliente, ChaveAcesso = "26240312345678000195550010000001231000001230",
                    ValorNota = 40m, ValorProdutos = 40m, FormaPagamento = "0", Items = new List<NotaFiscalItem>() };
                foreach (var (produto, qtd, valor) in new[] { (pao, 2m, 5m), (cafe, 2m, 15m) })
                    nota.Items.Add(new NotaFiscalItem { NotaFiscal = nota, Produto = produto, Quantidade = qtd, ValorUnitario = valor, ValorTotal = qtd * valor,
                        CST = "000", CFOP = "5102", AliquotaICMS = 17m, BaseICMS = qtd * valor, ValorICMS = qtd * valor * 0.17m });
                foreach (var item in nota.Items)
                    s.Save(item);
                s.Save(nota);
                // The cancelled invoice has no items, so it adds nothing to C170 or C190.
                s.Save(new NotaFiscal { Numero = "124", Modelo = "55", Status = StatusNotaFiscalEnum.Cancelada, Tipo = "Saida", TipoEmissao = "Eletronica",
                    DataEmissao = new DateTime(2024, 3, 12), Cliente = cliente, ChaveAcesso = "26240312345678000195550010000001241000001240",
                    ValorNota = 30m, ValorProdutos = 30m, FormaPagamento = "0", Items = new List<NotaFiscalItem>() });
                t.Commit();
            }
        }

        /// <summary>A coupon of the given day of March (33 is 2 April) with ICMS at 17%.</summary>
        static void Vender(NHibernate.ISession s, int dia, string coo, StatusVendaEnum status, params (Produto produto, decimal qtd, decimal valor, bool cancelado)[] itens)
        {
            // ValorLiquido sums quantity times value over the items that are not cancelled.
            var venda = new Venda { Data = new DateTime(2024, 3, 1).AddDays(dia - 1), Hora = "10:00:00", Status = status, SerieECF = "BE0123", COO = coo,
                ValorLiquido = itens.Where(i => !i.cancelado).Sum(i => i.qtd * i.valor) };
            s.Save(venda);
            foreach (var i in itens)
            {
                decimal total = i.qtd * i.valor;
                // Sequencia counts the items already added to this sale, so the items are numbered
                // 1, 2 and so on in the order given. ICMS is 17% of the item total.
                var item = new VendaItem { Venda = venda, Sequencia = venda.Items.Count + 1, Produto = i.produto, Descricao = i.produto.Descricao, Quantidade = i.qtd,
                    ValorUnitario = i.valor, ValorTotal = total, Cancelado = i.cancelado, CST_CSOSN = "000", CFOP = "5102", AliquotaICMS = 17m, BaseICMS = total, ValorICMS = total * 0.17m };
                venda.Items.Add(item);
                s.Save(item);
            }
        }
    }
}
