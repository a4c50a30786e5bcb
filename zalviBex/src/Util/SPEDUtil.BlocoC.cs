/*
 * Fills block C of the SPED fiscal file for a date range, reading through the shared session and
 * writing into the shared spedFiscal object. Invoices issued in the range become C100 records,
 * each followed by C190 totals grouped from its items, except that a cancelled electronic invoice
 * stops after its access key. Then every fiscal printer becomes a C400. Each of its reduction
 * records in the range becomes a C405 with C420 partial totals, and each finalized sale of that
 * day and printer becomes a C460 with C470 items. C490 summaries close each reduction; a grouped
 * database query computes them.
 */
using System;
using System.Linq;
using zalviBex.Enums;
using Cybevia.SINPED.Interop;
using Cybevia.SINPED.Interop.Enums;
using zalviBex.Modelos;
using System.Collections.Generic;
using System.Windows.Forms;
using Cybevia.SINPED.Interop.Interfaces.SPED;
using Cybevia.SINPED.Interop.Classes.SPED;
using NHibernate.Criterion;
using Cybevia.SINPED.Interop.Interfaces;
using NHibernate;
using System.Text.RegularExpressions;

namespace zalviBex.Util
{
    public static partial class SPEDUtil
    {
        private static void WriteBlocoC(DateTime startDate, DateTime endDate)
        {
            #region Bloco C

            #region Registro C001

            var registroC001 = spedFiscal.BlocoC.RegistroC001;
            // The opening record is always marked as having data, even when every query below
            // returns nothing.
            registroC001.IND_MOV = IndMovEnum.imComDados;

            // Between includes both endpoints. Only authorized (sent) and cancelled invoices are listed,
            // and every other status is left out.
            var notas = session.CreateCriteria<NotaFiscal>()
                               .Add(Restrictions.Between("DataEmissao", startDate, endDate))
                               .Add(Restrictions.Or(Restrictions.Eq("Status", StatusNotaFiscalEnum.Enviada), Restrictions.Eq("Status", StatusNotaFiscalEnum.Cancelada)))
                               .List<NotaFiscal>();

            foreach (var n in notas)
            {
                // One C100 is created for every listed invoice, cancelled ones included.
                var c100 = spedFiscal.BlocoC.NovoRegistroC100();
                // Electronic invoices are reported as regular sales, or as cancelled when cancelled.
                // Every other emission type uses the other-document code.
                c100.COD_SIT = n.TipoEmissao == TipoEmissaoNotaFiscalEnum.Eletronica.ToString() ? (n.Status == StatusNotaFiscalEnum.Cancelada ? CodSitEnum.sdCancelado : CodSitEnum.sdRegular) : CodSitEnum.sdRegimeEspecNEsp;
                // Tipo is compared as text with the enum name, so any other value, null included,
                // is reported as an input.
                c100.IND_OPER = n.Tipo == OperacaoNotaFiscalEnum.Saida.ToString() ? IndOperEnum.tpSaidaPrestacao : IndOperEnum.tpEntradaAquisicao;
                c100.NUM_DOC = n.Numero;
                c100.DT_DOC = n.DataEmissao;
                // The entry/exit date reuses the issue date.
                c100.DT_E_S = n.DataEmissao;

                if (n.TipoEmissao == TipoEmissaoNotaFiscalEnum.Eletronica.ToString())
                {
                    // A null access key is written as an empty string rather than left null.
                    c100.CHV_NFE = n.ChaveAcesso != null ? n.ChaveAcesso : "";
                    // A cancelled invoice keeps only its key: no values and no C190.
                    if (n.Status == StatusNotaFiscalEnum.Cancelada)
                        continue;
                    c100.VL_DOC = n.ValorNota;
                    c100.VL_DESC = n.Desconto;
                    c100.VL_MERC = n.ValorProdutos;
                    c100.IND_EMIT = IndEmitEnum.edEmissaoPropria;
                    // The participant code is the client's database id as text, or empty for an
                    // invoice without a client.
                    c100.COD_PART = n.Cliente != null ? n.Cliente.Id.ToString() : "";
                    c100.VL_SEG = n.Seguro;
                    c100.VL_OUT_DA = n.Despesas;

                    // Indicator 1 maps to term payment, 0 maps to cash, and any other value maps
                    // to Outros.
                    if (n.FormaPagamento == "1")
                        c100.IND_PGTO = IndPgtoEnum.tpPrazo;
                    else if (n.FormaPagamento == "0")
                        c100.IND_PGTO = IndPgtoEnum.tpVista;
                    else
                        c100.IND_PGTO = IndPgtoEnum.tpOutros;
                }
                else
                {
                    // On non-electronic invoices, goods value is gross minus discount, so gross
                    // 100 with discount 10 gives 90. Insurance is always reported as zero.
                    c100.VL_DOC = n.ValorNota;
                    c100.VL_MERC = n.ValorNota - n.Desconto;
                    c100.VL_SEG = 00.00M;
                    c100.VL_OUT_DA = n.Despesas;
                    c100.VL_DESC = n.Desconto;
                }

                // Items that share CST, ICMS rate and CFOP collapse into one C190 with summed
                // values. VL_OPR removes surcharges and adds discounts back: item totals 90,
                // surcharge 5 and discount 10 give 90 - 5 + 10 = 95.
                var listRegC190 = n.Items.GroupBy(x => new { x.CST, x.AliquotaICMS, x.CFOP })
                                             .Select(x => new RegistroC190
                                                            {
                                                                CST_ICMS = x.Key.CST,
                                                                CFOP = x.Key.CFOP,
                                                                ALIQ_ICMS = x.Key.AliquotaICMS,
                                                                VL_IPI = x.Sum(item => item.ValorIPI),
                                                                VL_ICMS_ST = x.Sum(item => item.ValorICMSST),
                                                                VL_BC_ICMS_ST = x.Sum(item => item.BaseICMSST),
                                                                VL_BC_ICMS = x.Sum(item => item.BaseICMS),
                                                                VL_ICMS = x.Sum(item => item.ValorICMS),
                                                                VL_OPR = x.Sum(item => item.ValorTotal) - x.Sum(item => item.ValorAcrescimo) + x.Sum(item => item.ValorDesconto),
                                                            })
                                             .ToList();

                // The C190 objects are built with new rather than through a NovoRegistro call, so
                // they reach the C100 only through this Add.
                foreach (var regC190 in listRegC190)
                    c100.RegistrosC190.Add(regC190);
            }

            // Printers are read with no filter, so a printer without reductions in the range still
            // gets a C400.
            var impressoras = session.QueryOver<PAF_Impressora>().List<PAF_Impressora>();

            foreach (var imp in impressoras)
            {
                var registroC400 = spedFiscal.BlocoC.NovoRegistroC400();
                registroC400.COD_MOD = String.Empty;
                registroC400.ECF_MOD = imp.Modelo;
                // The printer record holds no document model: an ECF here issues the fiscal
                // coupon (2D).
                registroC400.COD_MOD = "2D";
                // A null serial is written as 0, but the R02 query below still filters on the
                // printer's own serial value.
                registroC400.ECF_FAB = imp.Serie ?? "0";

                // Reductions are matched to the printer by serial and limited to the same date
                // range as the invoices.
                var listR02 = session.CreateCriteria<PAF_R02>()
                                     .Add(Restrictions.Between("DataMovimento", startDate, endDate))
                                     .Add(Restrictions.Eq("SerieECF", imp.Serie))
                                     .List<PAF_R02>();

                foreach (var r02 in listR02)
                {
                    var registroC405 = spedFiscal.BlocoC.NovoRegistroC405();
                    registroC405.DT_DOC = r02.DataMovimento;
                    registroC405.CRO = r02.CRO;
                    registroC405.CRZ = r02.CRZ;
                    registroC405.NUM_COO_FIN = Convert.ToInt32(r02.COO);

                    // The partial totals of this reduction are loaded through their reference to
                    // the R02 entity.
                    var listR03 = session.QueryOver<PAF_R03>()
                                         .Where(x => x.R02 == r02)
                                         .List<PAF_R03>();

                    foreach (var r03 in listR03)
                    {
                        // A zero accumulated value creates no C420, because this check runs before
                        // NovoRegistroC420.
                        if (r03.ValorAcumulado == 0)
                            continue;

                        var registroC420 = spedFiscal.BlocoC.NovoRegistroC420();

                        // Single-character codes get a leading zero, so 1 becomes 01; longer codes
                        // are kept as they are.
                        if (r03.TotalizadorParcial.Length == 1)
                            registroC420.COD_TOT_PAR = "0" + r03.TotalizadorParcial;
                        else
                            registroC420.COD_TOT_PAR = r03.TotalizadorParcial;

                        registroC420.VLR_ACUM_TOT = r03.ValorAcumulado;

                        if (registroC420.COD_TOT_PAR == "II" || registroC420.COD_TOT_PAR == "NN")
                        {
                            int Num;

                            bool isNum = int.TryParse(registroC420.COD_TOT_PAR, out Num);

                            if (isNum)
                                registroC420.COD_TOT_PAR = "0" + Num;
                        }
                    }

                    // Only the finalized sales of this reduction's day and printer are listed.
                    var listR02Vendas = session.CreateCriteria<Venda>()
                                     .Add(Restrictions.Eq("Data", r02.DataMovimento))
                                     .Add(Restrictions.Eq("SerieECF", r02.SerieECF))
                                     .Add(Restrictions.Eq("Status", StatusVendaEnum.Finalizada))
                                     .List<Venda>();

                    // Each finalized sale becomes one C460, with an empty buyer document and the
                    // coupon number as document number.
                    foreach (var vd in listR02Vendas)
                    {
                        var registroC460 = spedFiscal.BlocoC.NovoRegistroC460();
                        registroC460.CPF_CNPJ = "";
                        registroC460.COD_SIT = CodSitEnum.sdRegular;
                        registroC460.NOME_ADQ = vd.ClienteNome;
                        registroC460.DT_DOC = vd.Data;
                        registroC460.NUM_DOC = vd.COO;

                        // Only items not flagged as cancelled produce a C470.
                        foreach (var item in vd.Items.Where(i => !i.Cancelado))
                        {
                            var registroC470 = spedFiscal.BlocoC.NovoRegistroC470();
                            // The item code is the product's database id as text.
                            registroC470.COD_ITEM = item.Produto.Id.ToString();
                            registroC470.QTD = item.Quantidade;
                            // Cancelled items are left out, so the cancelled quantity is zero.
                            registroC470.QTD_CANC = decimal.Zero;
                            // A product without a unit gets an empty unit symbol instead of a
                            // null.
                            registroC470.UNID = item.Produto.Unidade == null ? "" : item.Produto.Unidade.Sigla;
                            registroC470.VL_ITEM = item.ValorTotal;
                            registroC470.CST_ICMS = item.CST_CSOSN;
                            registroC470.CFOP = item.CFOP;
                            registroC470.ALIQ_ICMS = item.AliquotaICMS;
                            registroC470.VL_PIS = item.ValorPIS;
                            registroC470.VL_COFINS = item.ValorCOFINS;
                        }
                    }

                    // The order of these projections fixes the column indexes read below: 0 total,
                    // 1 ICMS base, 2 ICMS value, 3 CST/CSOSN, 4 CFOP, 5 sale date, 6 ICMS rate.
                    // Reordering them would shift every value into the wrong field.
                    var projecoes = Projections.ProjectionList()
                                               .Add(Projections.Sum<VendaItem>(x => x.ValorTotal), "ValorTotal")
                                               .Add(Projections.Sum<VendaItem>(x => x.BaseICMS), "BaseICMS")
                                               .Add(Projections.Sum<VendaItem>(x => x.ValorICMS), "ValorICMS")
                                               .Add(Projections.Group<VendaItem>(x => x.CST_CSOSN), "CST_CSOSN")
                                               .Add(Projections.Group<VendaItem>(x => x.CFOP), "CFOP")
                                               .Add(Projections.Group<VendaItem>(x => x.Venda.Data), "Data")
                                               .Add(Projections.Group<VendaItem>(x => x.AliquotaICMS), "AliquotaICMS");

                    // The filters repeat those of the sale query above and add Cancelado equal to
                    // false. They are applied in the database, so grouping and sums never pass
                    // through the loaded Venda objects.
                    var resumoItens = session.CreateCriteria<VendaItem>()
                                             .CreateAlias("Venda", "Venda")
                                             .Add(Restrictions.Eq("Venda.Data", r02.DataMovimento))
                                             .Add(Restrictions.Eq("Venda.SerieECF", r02.SerieECF))
                                             .Add(Restrictions.Eq("Venda.Status", StatusVendaEnum.Finalizada))
                                             .Add(Restrictions.Eq("Cancelado", false))
                                             .SetProjection(projecoes)
                                             .List();

                    // Each row is one group of the items listed in C470 above sharing CST/CSOSN,
                    // CFOP, sale date and ICMS rate, with its values summed.
                    foreach (object[] linha in resumoItens)
                    {
                        // Each summed value goes through ToString and then Convert.ToDecimal, so a
                        // null in a sum column throws here instead of giving zero.
                        decimal vlOperacao = Convert.ToDecimal(linha[0].ToString());
                        decimal vlBcIcms = Convert.ToDecimal(linha[1].ToString());
                        decimal vlIcms = Convert.ToDecimal(linha[2].ToString());
                        // Null CST or CFOP group keys become empty strings.
                        string cst = linha[3] != null ? linha[3].ToString() : "";
                        string cfop = linha[4] != null ? linha[4].ToString() : "";
                        // Index 5, the sale date, is never read, because every row is already
                        // limited to this reduction's date.
                        decimal aliqIcms = Convert.ToDecimal(linha[6].ToString());

                        // One C490 is created for each grouped row, with the operation value, ICMS
                        // base and ICMS value summed across that group.
                        var regC490 = spedFiscal.BlocoC.NovoRegistroC490();
                        regC490.CST_ICMS = cst;
                        regC490.CFOP = cfop;
                        regC490.VL_OPR = vlOperacao;
                        regC490.VL_BC_ICMS = vlBcIcms;
                        regC490.VL_ICMS = vlIcms;
                        regC490.ALIQ_ICMS = aliqIcms;
                    }
                }
            }
            #endregion

            #endregion
        }
    }
}
