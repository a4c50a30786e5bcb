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
using Cybevia.SINPED.Interop.Pvaf;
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

            var reg101 = spedFiscal.Fabrica().CriarRegistroC001();
            reg101.SetInIndicadorMovimento(IndMovEnum.InformacoesNaoPertencentesAoComandoMovimento);

            // Between includes both endpoints. Only authorized and cancelled invoices are listed,
            // and every other status is left out.
            var notas = session.CreateCriteria<NotaFiscal>()
                               .Add(Restrictions.Between("Data", startDate, endDate))
                               .Add(Restrictions.Or(Restrictions.Eq("Status", StatusNotaFiscalEnum.Autorizada), Restrictions.Eq("Status", StatusNotaFiscalEnum.Cancelada)))
                               .List<NotaFiscal>();

            foreach (var n in notas)
            {
                var c100 = spedFiscal.Fabrica().CriarRegistroC100();
                // Electronic invoices are reported as regular sales. Every other emission type
                // uses the other-document code.
                c100.SetCodSitDocumento(n.TipoEmissao == TipoEmissaoNotaFiscalEnum.Eletronica ? CodSitEnum.VendaRegular : CodSitEnum.OutroDocto);
                c100.SetInIndOperacao(n.Operacao == OperacaoNotaFiscalEnum.Saida ? IndOperEnum.Saida : IndOperEnum.Entrada);
                c100.SetStrNroDoctoFiscal(n.Numero);
                c100.SetDtEmissaoDocto(n.Data);
                // The entry/exit date is the issue date, because the invoice holds a single date.
                c100.SetDtEntradaOuSaida(n.Data);

                if (n.TipoEmissao == TipoEmissaoNotaFiscalEnum.Eletronica)
                {
                    // A missing access key is written as an empty string.
                    c100.SetStrChaveNFe(n.Chave != null ? n.Chave : "");
                    c100.SetFloatValorDocumento(n.TotalBruto);
                    c100.SetFloatValorDesconto(n.TotalDesconto);
                    c100.SetFloatValorMercadorias(n.TotalLiquido);
                    c100.SetInIndEmitente(IndEmitEnum.EmissaoPoapriaContribuinte);
                    // The participant code is the client's Id. It is empty when the invoice has no
                    // client.
                    c100.SetStrCodigoParticipante(n.Cliente != null ? n.Cliente.Id.ToString() : "");
                    c100.SetFloatValorFrete(n.Frete);
                    c100.SetFloatValorSeguro(n.Seguro);
                    c100.SetFloatValorOutrasDespesas(n.Despesas);

                    // Indicator 1 maps to term payment, 0 maps to cash, and any other value maps
                    // to Outros. CondicaoPagamento must be set on every electronic invoice, or
                    // this line throws.
                    if (n.CondicaoPagamento.IndicadorFormaPagamento == 1)
                        c100.SetInIndPgto(IndPgtoEnum.Prazo);
                    else if (n.CondicaoPagamento.IndicadorFormaPagamento == 0)
                        c100.SetInIndPgto(IndPgtoEnum.Vista);
                    else
                        c100.SetInIndPgto(IndPgtoEnum.Outros);
                }
                else
                {
                    // On non-electronic invoices, goods value is gross minus discount, so gross
                    // 100 with discount 10 gives 90. Freight and insurance are always reported as
                    // zero.
                    c100.SetFloatValorDocumento(n.TotalBruto);
                    c100.SetFloatValorMercadorias(n.TotalBruto - n.TotalDesconto);
                    c100.SetFloatValorFrete(00.00M);
                    c100.SetFloatValorSeguro(00.00M);
                    c100.SetFloatValorOutrasDespesas(n.Despesas);
                    c100.SetFloatValorDesconto(n.TotalDesconto);
                }

                // Produces one C190 per distinct combination of ICMS tax situation, ICMS rate and
                // CFOP among the invoice items.
                var listRegC190 = n.Itens.GroupBy(x => new { x.Situacao_TributariaICMS, x.Aliquota_ICMS, x.CFOP })
                                             .Select(x => new RegistroC190
                                                            {
                                                                CST_ICMS = x.Key.Situacao_TributariaICMS,
                                                                CFOP = x.Key.CFOP,
                                                                AliqIcms = x.Key.Aliquota_ICMS,
                                                                VlDesconto = x.Sum(item => item.ValorDesconto),
                                                                VlIpi = x.Sum(item => item.ValorIPI),
                                                                VlOutros = x.Sum(item => item.Despesas),
                                                                VlIcmsRetido = x.Sum(item => item.ValorIcmsST),
                                                                VlBcIcmsRetido = x.Sum(item => item.BaseIcmsST),
                                                                VlBcIcms = x.Sum(item => item.BaseICMS),
                                                                VlIcms = x.Sum(item => item.ValorICMS),
                                                                VlOperacao = x.Sum(item => item.ValorTotal).GetValueOrDefault() - x.Sum(item => item.Despesas).GetValueOrDefault() + x.Sum(item => item.ValorDesconto).GetValueOrDefault(),
                                                            })
                                             .ToList();

                ((List<RegistroC190>)c100.GetListRegistroC190()).AddRange(listRegC190);
            }

            // All printers are listed, whether or not they had activity in the period.
            var impressoras = session.QueryOver<PAF_Impressora>().List<PAF_Impressora>();

            foreach (var imp in impressoras)
            {
                var registroC400 = spedFiscal.Fabrica().CriarRegistroC400();
                registroC400.SetStrCodModeloEcf(String.Empty);
                registroC400.SetInEcfModelo(imp.ModeloImpressora);
                registroC400.SetInModeloDocumentoFiscal(imp.TipoDocumentoFiscal);
                registroC400.SetStrNroOrdEcfFab(StringExtensions.NVL((object)imp.NumeroSerie, "0"));

                // Loads the daily reductions recorded in the period for this printer's serial
                // number.
                var listR02 = session.CreateCriteria<PAF_R02>()
                                     .Add(Restrictions.Between("Data", startDate, endDate))
                                     .Add(Restrictions.Eq("NumeroSerieImpressoraECF", imp.NumeroSerie))
                                     .List<PAF_R02>();

                foreach (var r02 in listR02)
                {
                    var registroC405 = spedFiscal.Fabrica().CriarRegistroC405();
                    registroC405.SetDtDocumento(r02.Data);
                    registroC405.SetNrCro(r02.CRO);
                    registroC405.SetNrCrz(r02.CRZ);
                    registroC405.SetNrCooInicial(r02.COOInicial);
                    registroC405.SetNrCooFinal(r02.COO);
                    registroC405.SetNrCrm(r02.CRM);
                    registroC405.SetStrNroOrdEcfFab(r02.NumeroSerieImpressoraECF);

                    var listR03 = session.QueryOver<PAF_R03>()
                                         .Where(x => x.R02 == r02)
                                         .List<PAF_R03>();

                    foreach (var r03 in listR03)
                    {
                        // Totalizers with a zero accumulated total produce no C420.
                        if (r03.TotalAcumuladoGeral == 0)
                            continue;

                        var registroC420 = spedFiscal.Fabrica().CriarRegistroC420();

                        // One-character totalizer codes get a leading zero, so "1" becomes "01".
                        // Longer codes pass through unchanged. A null code throws here.
                        if (r03.CodigoIdentificacao.Length == 1)
                            registroC420.SetStrCodTotPar("0" + r03.CodigoIdentificacao);
                        else
                            registroC420.SetStrCodTotPar(r03.CodigoIdentificacao);

                        registroC420.SetFloatVlAcumulado(r03.TotalAcumuladoGeral);

                        if (registroC420.GetStrCodTotPar() == "II" || registroC420.GetStrCodTotPar() == "NN")
                        {
                            int Num;

                            bool isNum = int.TryParse(registroC420.GetStrCodTotPar(), out Num);

                            if (isNum)
                                registroC420.SetStrCodTotPar("0" + Num);
                        }
                    }

                    // Only sales whose status is Finalizada or NotaSAT are listed. The NotaSAT
                    // ones get the SAT document code below.
                    var listR02Vendas = session.CreateCriteria<Venda>()
                                     .Add(Restrictions.Between("DataOperacao", startDate, endDate))
                                     .Add(Restrictions.Or(Restrictions.Eq("Status", StatusVendaEnum.Finalizada), Restrictions.Eq("Status", StatusVendaEnum.NotaSAT)))
                                     .List<Venda>();

                    foreach (var vd in listR02Vendas)
                    {
                        var regC470 = spedFiscal.Fabrica().CriarRegistroC460();
                        regC470.SetStrCPFCNPJConsumidor("");
                        regC470.SetInCodSit(vd.Status == StatusVendaEnum.NotaSAT ? CodSitEnum.CupomFiscalEletronicoSAT : CodSitEnum.VendaRegular);
                        regC470.SetIdFavoritoCliente(vd.FavoritoCliente);
                        regC470.SetStrNomeConsumidor(vd.NomeConsumidor);
                        regC470.SetStrMD5Consumidor(vd.MD5Consumidor);
                        regC470.SetDtEmissaoDocto(vd.Data);
                        regC470.SetStrNroDoctoFiscal(vd.Numero.ToString());

                        foreach (var item in vd.Itens)
                        {
                            var registroC470 = spedFiscal.Fabrica().CriarRegistroC470();
                            registroC470.SetStrCodItem(item.Produto.Id.ToString());
                            registroC470.SetFloatQtd(item.Quantidade);
                            // Cancelled quantity is always reported as zero.
                            registroC470.SetFloatQtdCanc(decimal.Zero);
                            registroC470.SetStrUnid(item.Produto.Unidade.Sigla);
                            registroC470.SetFloatVlItem(item.ValorTotal);
                            registroC470.SetStrCstIcms(item.CST_CSOSN);
                            registroC470.SetStrCfop(item.CFOP);
                            registroC470.SetFloatAliqIcms(item.AliquotaICMS);
                            registroC470.SetFloatVlPis(item.ValorPIS);
                            registroC470.SetFloatVlCofins(item.ValorCOFINS);
                        }
                    }

                    // Each Add fixes a column index in the rows read below: 0 total, 1 ICMS base,
                    // 2 ICMS value, 3 CST/CSOSN, 4 CFOP, 5 sale date, 6 ICMS rate. Reordering or
                    // inserting a projection shifts those indices.
                    var projecoes = Projections.ProjectionList()
                                               .Add(Projections.Sum<VendaItem>(x => x.ValorTotal), "ValorTotal")
                                               .Add(Projections.Sum<VendaItem>(x => x.BaseICMS), "BaseICMS")
                                               .Add(Projections.Sum<VendaItem>(x => x.ValorICMS), "ValorICMS")
                                               .Add(Projections.Group<VendaItem>(x => x.CST_CSOSN), "CST_CSOSN")
                                               .Add(Projections.Group<VendaItem>(x => x.CFOP), "CFOP")
                                               .Add(Projections.Group<VendaItem>(x => x.Venda.Data), "Data")
                                               .Add(Projections.Group<VendaItem>(x => x.AliquotaICMS), "AliquotaICMS");

                    var resumoItens = session.CreateCriteria<VendaItem>()
                                             .CreateAlias("Venda", "Venda")
                                             .SetProjection(projecoes)
                                             .List();

                    // Each row is one group of items sharing CST/CSOSN, CFOP, sale date and ICMS
                    // rate, with its values summed.
                    foreach (object[] linha in resumoItens)
                    {
                        // The sums go through ToString and Convert.ToDecimal, so they are parsed
                        // with the current culture. A null sum or rate in a row throws here.
                        decimal vlOperacao = Convert.ToDecimal(linha[0].ToString());
                        decimal vlBcIcms = Convert.ToDecimal(linha[1].ToString());
                        // A null CST or CFOP group key is written as an empty string.
                        string cst = linha[3] != null ? linha[3].ToString() : "";
                        string cfop = linha[4] != null ? linha[4].ToString() : "";
                        decimal aliqIcms = Convert.ToDecimal(linha[6].ToString());

                        var regC490 = spedFiscal.Fabrica().CriarRegistroC490();
                        regC490.SetStrCstIcms(cst);
                        regC490.SetStrCfop(cfop);
                        regC490.SetFloatVlDocumento(vlOperacao);
                        regC490.SetFloatVlBcIcms(vlBcIcms);
                        regC490.SetFloatAliqIcms(aliqIcms);
                    }
                }
            }
            #endregion

            #endregion
        }
    }
}
