/*
 * Fills blocks 0, E, D and 1 of a SPED fiscal file held in the shared spedFiscal object, and maps
 * customers, units and products to registers 0150, 0190 and 0200. The sales block reads the
 * period's sales through the shared NHibernate session, folds them into one summary per date and
 * writes an E116 obligation for each, then totals them onto E110. Grouping keys, daily summaries
 * and E116 values come from methods on the single DelegateCache.Instance. Each Write method sets
 * values on registers that the writer object creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using zalviBex.Enums;
using zalviBex.Modelos;
using Cybevia.SINPED.Interop.Classes.SPED;
using Cybevia.SINPED.Interop.Enums;
using Cybevia.SINPED.Interop.Interfaces.SPED;
using NHibernate;
using NHibernate.Criterion;
using Singletons;

namespace zalviBex.Util {
    public static partial class SPEDUtil {

        /// <summary>
        /// Only the block 0 opening indicator is set, declaring that the block has data.
        /// </summary>
        private static void WriteHeaderBlock() {
            spedFiscal.Bloco0.Registro0001.IND_MOV = IndMovEnum.imComDados;
        }

        private static void WriteSalesBlock(DateTime dataInicial, DateTime dataFinal) {
            spedFiscal.BlocoE.RegistroE001.IND_MOV = IndMovEnum.imComDados;
            IRegistroE100 registroE100 = spedFiscal.BlocoE.NovoRegistroE100();
            registroE100.DT_INI = dataInicial;
            registroE100.DT_FIN = dataFinal;
            // Between is inclusive at both ends. A sale's Data holds the day only, so the last day
            // is included.
            IList<Venda> vendas =
                session
                    .CreateCriteria<Venda>()
                    .Add(Restrictions.Between("Data", dataInicial, dataFinal))
                    .List<Venda>();
            // Sales are grouped by GetVendaDateKey and each group is reduced by BuildDailySummary
            // to one Venda, so three sales on one day become one entry for that day.
            IEnumerable<Venda> vendasAgrupadasPorData = vendas.GroupBy(venda => DelegateCache.Instance.GetVendaDateKey(venda)).Select(grupo => DelegateCache.Instance.BuildDailySummary(grupo));
            IRegistroE110 registroE110 = spedFiscal.BlocoE.NovoRegistroE110();
            // Each daily summary yields one E116: VL_OR is its net value and DT_VCTO its date. The
            // fixed codes come from StringTable, and MES_REF is the date formatted with a pattern
            // that is also looked up.
            foreach (Venda venda in vendasAgrupadasPorData) {
                IRegistroE116 registroE116 = spedFiscal.BlocoE.NovoRegistroE116();
                registroE116.COD_OR = StringTable.LookupName(47521);
                registroE116.VL_OR = venda.ValorLiquido;
                registroE116.DT_VCTO = venda.Data;
                registroE116.COD_REC = StringTable.LookupName(47528);
                registroE116.IND_PROC = OrigemProcessoEnum.opSefaz;
                registroE116.MES_REF = venda.Data.ToString(StringTable.LookupName(47537));
            }
            // Sums GetRegistroE116Value over the E116 records held by this E110; with daily totals
            // of 100 and 50 the sum is 150.
            decimal vlSd = registroE110.RegistrosE116.Sum(reg => DelegateCache.Instance.GetRegistroE116Value(reg));
            // The same total goes to three fields, so in that example the carried-forward credit,
            // the ICMS payable and the total debits all read 150.
            registroE110.VL_SLD_CREDOR_TRANSPORTAR = vlSd;
            registroE110.VL_ICMS_RECOLHER = vlSd;
            registroE110.VL_TOT_DEBITOS = vlSd;
        }

        /// <summary>
        /// Block D is declared without data, and no D registers are created.
        /// </summary>
        private static void WriteBlockDHeader() {
            spedFiscal.BlocoD.RegistroD001.IND_MOV = IndMovEnum.imSemDados;
        }

        private static void WriteBlockBHeader() {
            // Block B is not written: the SPED writer (Cybevia.SINPED.Interop) has no block B.
        }

        /// <summary>
        /// Declares block 1 with data and adds a single 1010 whose nine indicator fields are all
        /// set to empty strings.
        /// </summary>
        private static void WriteBlock1Header() {
            spedFiscal.Bloco1.Registro1001.IND_MOV = IndMovEnum.imComDados;
            IRegistro1010 reigistro1010 = spedFiscal.Bloco1.NovoRegistro1010();
            reigistro1010.IND_EXP = "";
            reigistro1010.IND_CCRF = "";
            reigistro1010.IND_COMB = "";
            reigistro1010.IND_USINA = "";
            reigistro1010.IND_VA = "";
            reigistro1010.IND_EE = "";
            reigistro1010.IND_CART = "";
            reigistro1010.IND_FORM = "";
            reigistro1010.IND_AER = "";
        }

        /// <summary>
        /// Holds one customer, period, unit, invoice item, product, invoice, sale item and sale as
        /// public mutable fields, so they travel together as one object.
        /// </summary>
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
            /// <summary>
            /// Static delegate fields whose types match the builder methods below and the groupings
            /// over invoice items and sales; being static, they are shared by every caller.
            /// </summary>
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
            /// <summary>
            /// A single shared instance, created once at type initialization; the sales block calls
            /// its methods through it.
            /// </summary>
            public static readonly DelegateCache Instance = new DelegateCache();

            /// <summary>
            /// COD_PART is the customer Id as text. For Fisica, CPF gets CPF_CNPJ with two
            /// looked-up characters removed, and CNPJ and IE stay empty. For Juridica, the same
            /// cleaned value goes to CNPJ and RG_IE goes to IE. Any other type leaves all three
            /// empty. COD_MUN is empty when Cidade is null.
            /// </summary>
            internal Registro0150 BuildRegistro0150(Correntista correntista) {
                Registro0150 registro0150 = new Registro0150();
                int cod = correntista.Id;
                registro0150.COD_PART = cod.ToString();
                registro0150.NOME = correntista.RazaoSocial;
                registro0150.CPF = correntista.TipoPessoa == TipoPessoaEnum.Fisica ? correntista.CPF_CNPJ.Replace(StringTable.LookupName(2830), "").Replace(StringTable.LookupName(2833), "") : "";
                registro0150.CNPJ = correntista.TipoPessoa != TipoPessoaEnum.Juridica ? "" : correntista.CPF_CNPJ.Replace(StringTable.LookupName(2830), "").Replace(StringTable.LookupName(2833), "");
                registro0150.IE = correntista.TipoPessoa == TipoPessoaEnum.Juridica ? correntista.RG_IE : "";
                registro0150.COD_MUN = correntista.Cidade != null ? correntista.Cidade.CodigoIbge : "";
                registro0150.ENDERECO = correntista.Logradouro;
                registro0150.NUM = correntista.Numero;
                registro0150.COMPL = "";
                registro0150.BAIRRO = correntista.Bairro;
                registro0150.COD_PAIS = StringTable.LookupName(66541);
                registro0150.SUFRAMA = "";
                return registro0150;
            }

            internal Registro0190 BuildRegistro0190(Unidade unidade) {
                Registro0190 registro0190 = new Registro0190();
                registro0190.DESCR = unidade.Descricao;
                registro0190.UNID = unidade.Sigla;
                return registro0190;
            }

            /// <summary>
            /// COD_ITEM is the product Id as text, and UNID_INV is empty when Unidade is null.
            /// </summary>
            internal Registro0200 BuildRegistro0200(Produto produto) {
                Registro0200 registro0200 = new Registro0200();
                int cod = produto.Id;
                registro0200.COD_ITEM = cod.ToString();
                registro0200.DESCR_ITEM = produto.Descricao;
                registro0200.COD_BARRA = produto.CodigoBarra;
                registro0200.UNID_INV = produto.Unidade == null ? "" : produto.Unidade.Sigla;
                registro0200.COD_NCM = produto.NCM;
                registro0200.TIPO_ITEM = SPEDUtil.ParseTipoItem(produto.TipoMercadoria);
                // COD_GEN stays empty when NCM is missing or shorter than a looked-up minimum
                // length; otherwise it takes a slice of NCM at a looked-up offset and length.
                registro0200.COD_GEN = (string.IsNullOrEmpty(produto.NCM) || produto.NCM.Length < ArrayIndexHelper.GetArrayIndex(32024)) ? "" : produto.NCM.Substring(ArrayIndexHelper.GetArrayIndex(32028), ArrayIndexHelper.GetArrayIndex(32032));
                // A product without a tax rule is written with a zero ICMS rate.
                registro0200.ALIQ_ICMS = produto.Tributo != null ? produto.Tributo.Aliquota : decimal.Zero;
                return registro0200;
            }

            /// <summary>
            /// Items that share CST, CFOP and ICMS rate get equal keys, so grouping by this key
            /// gives one group per triple, the shape SummarizeC190 takes.
            /// </summary>
            internal CompositeKey<string, string, decimal> GroupItemKey(NotaFiscalItem item) {
                return new CompositeKey<string, string, decimal>(item.CST, item.CFOP, item.AliquotaICMS);
            }
        }
    }
}
