using System;
using System.Collections.Generic;
using System.Linq;
using zalviBex.Enum;
using zalviBex.Modelos;
using Cybevia.SINPED.Interop.Classes.SPED;
using Cybevia.SINPED.Interop.Enums;
using Cybevia.SINPED.Interop.Interfaces.SPED;
using NHibernate;
using NHibernate.Criterion;
using Singletons;

namespace zalviBex.Util {
    public static partial class SPEDUtil {

        private static void WriteHeaderBlock() {
            spedFiscal.Bloco0.Registro0001.IndMov = IndMovEnum.ComDados;
        }

        private static void WriteSalesBlock(DateTime dataInicial, DateTime dataFinal) {
            spedFiscal.BlocoE.RegistroE001.IndMov = IndMovEnum.ComDados;
            IRegistroE100 registroE100 = spedFiscal.BlocoE.RegistroE100New();
            registroE100.DtInicial = dataInicial;
            registroE100.DtFinal = dataFinal;
            // Between is inclusive at both ends. If dataFinal carries a midnight time, later sales
            // on that last day fall outside the period.
            IList<Venda> vendas =
                session
                    .CreateCriteria<Venda>()
                    .Add(Restrictions.Between("DataHora", dataInicial, dataFinal))
                    .List<Venda>();
            // Sales are collapsed into one summary Venda per date key, so each iteration below
            // stands for a whole day, not a single sale.
            IEnumerable<Venda> vendasAgrupadasPorData = vendas.GroupBy(venda => DelegateCache.Instance.GetVendaDateKey(venda)).Select(grupo => DelegateCache.Instance.BuildDailySummary(grupo));
            IRegistroE110 registroE110 = spedFiscal.BlocoE.RegistroE110New();
            // One E116 is written per day that has sales. A period with no sales writes no E116
            // and leaves the E110 sums at zero.
            foreach (Venda venda in vendasAgrupadasPorData) {
                IRegistroE116 registroE116 = spedFiscal.BlocoE.RegistroE116New();
                registroE116.CodObrig = StringTable.LookupName(47521);
                registroE116.VlOrBc = venda.ValorTotal;
                registroE116.DtVcto = venda.DataHora;
                registroE116.CodRec = StringTable.LookupName(47528);
                registroE116.OrigemProcesso = OrigemProcessoEnum.Sefaz;
                DateTime dataHora = venda.DataHora;
                registroE116.MesRef = dataHora.ToString(StringTable.LookupName(47537));
            }
            // The closing credit balance, the base and the total debit all take this one sum of
            // the E116 entries under this E110. For example, days worth 100 and 250 give 350 in
            // each of the three fields.
            decimal vlSd = registroE110.RegistrosE116.Sum(reg => DelegateCache.Instance.GetRegistroE116Value(reg));
            registroE110.VlSldCredFim = vlSd;
            registroE110.VlOrBc = vlSd;
            registroE110.VlTotDeb = vlSd;
        }

        private static void WriteBlockDHeader() {
            // Block D is always declared without data.
            spedFiscal.BlocoD.RegistroD001.IndMov = IndMovEnum.SemDados;
        }

        private static void WriteBlockBHeader() {
            // Block B is always declared without data.
            spedFiscal.BlocoB.RegistroB001.IndMov = IndMovEnum.SemDados;
        }

        private static void WriteBlock1Header() {
            // Block 1 is marked as having data because it always carries a 1010 record, even
            // though every indicator in it is left empty.
            spedFiscal.Bloco1.Registro1001.IndMov = IndMovEnum.ComDados;
            IRegistro1010 reigistro1010 = spedFiscal.Bloco1.Registro1010New();
            reigistro1010.IndExp = "";
            reigistro1010.IndCcrf = "";
            reigistro1010.IndComb = "";
            reigistro1010.IndUsina = "";
            reigistro1010.IndVa = "";
            reigistro1010.IndEe = "";
            reigistro1010.IndCart = "";
            reigistro1010.IndForm = "";
            reigistro1010.IndAer = "";
        }

        private sealed class ExportContext {
            public Correntista customer;
            public DateTime startDate;
            public DateTime endDate;
            public Unidade unit;
            public NotaFiscalItem invoiceItem;
            public Produto product;
            public NotaFiscal invoice;
            public VendaItem saleItem;
            public Venda sale;
        }

        [Serializable]
        internal sealed partial class DelegateCache {
            public static Func<Correntista, Registro0150> MapCustomer;
            public static Func<Unidade, Registro0190> MapUnit;
            public static Func<Produto, Registro0200> MapProduct;
            public static Func<NotaFiscalItem, CompositeKey<string, string, decimal>> GroupKeyOf;
            public static Func<NotaFiscalItem, decimal> ItemNetValue;
            public static Func<NotaFiscalItem, decimal> ItemDiscountSelector;
            public static Func<NotaFiscalItem, decimal> ItemDiscount;
            public static Func<NotaFiscalItem, decimal> ItemAmount;
            public static Func<NotaFiscalItem, decimal> ItemOtherChargesSelector;
            public static Func<IGrouping<CompositeKey<string, string, decimal>, NotaFiscalItem>, RegistroC190> SummarizeC190;
            public static Func<Venda, DataHolder<DateTime>> SaleDateKey;
            public static Func<Venda, decimal> SaleTotal;
            public static Func<IGrouping<DataHolder<DateTime>, Venda>, Venda> SaleGroupSummary;
            public static Func<IRegistroE116, decimal> E116Value;
            public static readonly DelegateCache Instance = new DelegateCache();

            internal Registro0150 BuildRegistro0150(Correntista correntista) {
                Registro0150 registro0150 = new Registro0150();
                // The participant code is the customer's Id, so the same customer always maps to
                // the same code.
                int cod = correntista.Id;
                registro0150.CodPart = cod.ToString();
                registro0150.Nome = correntista.Nome;
                // Only individuals get a CPF and only companies get a CNPJ. Any other person type
                // leaves both empty. Two characters are stripped from the document before it is
                // stored.
                registro0150.Cpf = correntista.TipoPessoa == TipoPessoaEnum.Fisica ? correntista.Documento.Replace(StringTable.LookupName(2830), "").Replace(StringTable.LookupName(2833), "") : "";
                registro0150.Cnpj = correntista.TipoPessoa != TipoPessoaEnum.Juridica ? "" : correntista.Documento.Replace(StringTable.LookupName(2830), "").Replace(StringTable.LookupName(2833), "");
                registro0150.Ie = correntista.TipoPessoa == TipoPessoaEnum.Juridica ? correntista.DocumentoSecundario : "";
                // A customer without a municipality gets an empty municipality code.
                registro0150.Cod_Mum = correntista.Municipio != null ? correntista.Municipio.CodigoMunicipio : "";
                registro0150.End = correntista.Logradouro;
                registro0150.Num = correntista.Numero;
                registro0150.Compl = "";
                registro0150.Bairro = correntista.Bairro;
                registro0150.Cod_Pais = StringTable.LookupName(66541);
                registro0150.Suframa = "";
                return registro0150;
            }

            internal Registro0190 BuildRegistro0190(Unidade unidade) {
                Registro0190 registro0190 = new Registro0190();
                registro0190.Descr = unidade.Descricao;
                registro0190.Unid = unidade.Codigo;
                return registro0190;
            }

            internal Registro0200 BuildRegistro0200(Produto produto) {
                Registro0200 registro0200 = new Registro0200();
                int cod = produto.Id;
                registro0200.CodItem = cod.ToString();
                registro0200.DescrItem = produto.Descricao;
                registro0200.CodBarra = produto.CodigoProduto;
                // A product without a unit gets an empty inventory unit.
                registro0200.UnidInv = produto.Unidade == null ? "" : produto.Unidade.Codigo;
                registro0200.CodNcm = produto.Ncm;
                registro0200.TipoItem = SPEDUtil.ParseTipoItem(produto.Tipo);
                // The genre code is a slice of the NCM. An empty or too-short NCM gives an empty
                // code instead of a Substring exception.
                registro0200.CodGen = (string.IsNullOrEmpty(produto.Ncm) || produto.Ncm.Length < ArrayIndexHelper.GetArrayIndex(32024)) ? "" : produto.Ncm.Substring(ArrayIndexHelper.GetArrayIndex(32028), ArrayIndexHelper.GetArrayIndex(32032));
                // A missing ICMS rate is written as zero.
                registro0200.AliqIcms = produto.AliquotaICMS != null ? produto.AliquotaICMS.Value : decimal.Zero;
                return registro0200;
            }

            /// <summary>
            /// Items sharing CST, CFOP and rate get equal keys and are summed into one C190 row.
            /// </summary>
            internal CompositeKey<string, string, decimal> GroupItemKey(NotaFiscalItem item) {
                return new CompositeKey<string, string, decimal>(item.CstICMS, item.Cfop, item.AliquotaIcms);
            }
        }
    }
}
