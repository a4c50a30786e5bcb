/*
 * Builds a SINTEGRA sales file for a date range by filling a library Sintegra object from
 * NHibernate queries and then asking it to write the file. GerarVendasPeriodo stores the dates, a
 * new Sintegra object and configuration row 1 in static fields, then calls the record builders in
 * turn: header and address records from configuration, one 60M per closing row in the period with
 * a 60A per linked row, then 60D and 60R totals from sold items. Every builder reads those shared
 * statics and one session, so the builders work only after GerarVendasPeriodo has set them, and
 * simultaneous calls share the same state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FluentNHibernate.Conventions;
using zalviBex.Enums;
using zalviBex.Modelos;
using Cybevia.SINPED.Interop.Classes.SINTEGRA;
using Cybevia.SINPED.Interop.Interfaces.SINTEGRA;
using NHibernate;
using NHibernate.Criterion;
using FabricaSintegra = Cybevia.SINPED.Interop.Classes.SINTEGRA.Sintegra;

namespace zalviBex.Util {
    public static class SINTEGRAUtil {
        static DateTime fdtInicial;
        static DateTime fdtFinal;
        static ISintegra fSintegra = null;
        /// <summary>
        /// Opened once when the class is first used and shared by every query of every call.
        /// </summary>
        static ISession fSessao = AppInfo.ConexaoServidor.Factory.OpenSession();
        static Configuracao fConfiguracao = null;

        /// <summary>
        /// Gera arquivo de vendas por período.
        /// </summary>
        /// <param name="dataInicial">Data inicial da pesquisa</param>
        /// <param name="dataFinal">Data final da pesquisa</param>
        public static string GerarVendasPeriodo(DateTime dataInicial, DateTime dataFinal,
                                                string codigoConvenio, string codigoNatureza, string codigoFinalidade) {
            // A fresh object per call, so records added by an earlier run are not carried into
            // this file.
            fSintegra = new FabricaSintegra();
            fdtInicial = dataInicial;
            fdtFinal = dataFinal;
            // SingleOrDefault gives null when row 1 is absent; the type 10 and 11 builders read it
            // without a check, so the row must exist.
            fConfiguracao = fSessao.QueryOver<Configuracao>().Where(x => x.Id == 1).SingleOrDefault();

            // Type 10 and 11 records are filled on fSintegra; the 60 methods then append to its
            // record lists.
            RegistroTipo10(codigoConvenio, codigoNatureza, codigoFinalidade);
            RegistroTipo11();
            RegistroTipo60();
            RegistroTipo60M();
            RegistroTipo60A();

            // Runs last, since it writes out whatever records the builders added to fSintegra.
            fSintegra.GerarArquivo();
            // The result is always an empty string; the output comes only from GerarArquivo.
            return "";
        }       

        static void RegistroTipo10(string codigoConvenio, string codigoNatureza, string codigoFinalidade) {
            IRegistro10 r10 = fSintegra.Registro10;
            r10.Inscricao = fConfiguracao.IE_RG;
            r10.CNPJ = fConfiguracao.CNPJ_CPF;
            // A configuration with no linked city gives an empty city name.
            r10.Cidade = fConfiguracao.Cidade == null ? "" : fConfiguracao.Cidade.Nome;
            r10.RazaoSocial = fConfiguracao.RazaoSocial;
            r10.Telefone = fConfiguracao.Telefone;
            // Eight digits, year then month then day, with no separators.
            r10.DataInicial = fdtInicial.ToString("yyyyMMdd");
            r10.DataFinal = fdtFinal.ToString("yyyyMMdd");
            r10.CodigoConvenio = codigoConvenio;
            r10.NaturezaInformacoes = codigoNatureza;
            r10.FinalidadeArquivo = codigoFinalidade;
        }

        static void RegistroTipo11() {
            IRegistro11 r11 = fSintegra.Registro11;
            r11.Endereco = fConfiguracao.Logradouro;
            r11.Bairro = fConfiguracao.Bairro;
            r11.Cep = fConfiguracao.CEP;
            r11.Responsavel = "";
            r11.Numero = "";
            r11.Telefone = fConfiguracao.Telefone;
        }

        static void RegistroTipo60() {
        }

        static void RegistroTipo60M() {
            // Closings whose movement date falls in the period, both ends included.
            IList<PAF_R02> listar02 = fSessao.CreateCriteria<PAF_R02>()
                .Add(Expression.Between("DataMovimento", fdtInicial, fdtFinal))
                .List<PAF_R02>();

            foreach (var vLinha02 in listar02) {
                var fR60M = new Registro60M();
                fR60M.NumSerie = "";
                fR60M.NumOrdem = "";
                fR60M.CooInicial = vLinha02.COOInicial;
                fR60M.CooFinal = vLinha02.COOFinal;
                fR60M.Emissao = vLinha02.DataMovimento;                
                fR60M.CRZ = vLinha02.CRZ.ToString();
                // The reduction holds no document model: an ECF here issues the fiscal coupon (2D).
                fR60M.ModeloDoc = "2D";
                fR60M.VendaBruta = vLinha02.VendaBruta;
                fR60M.ValorGT = vLinha02.GrandeTotal;

                // Rows that belong to this closing, matched through their R02 reference.
                var listar03 = fSessao.CreateCriteria<PAF_R03>()
                    .Add(Expression.Eq("R02", vLinha02))
                    .List<PAF_R03>();

                foreach (var vLinha03 in listar03) {
                    //alimenta 60A
                    var fR60A = new Registro60A();
                    fR60A.StAliquota = "";
                    // The date comes from the parent closing, not from the partial-total row.
                    fR60A.Emissao = vLinha02.DataMovimento;
                    fSintegra.Registros60A.Add(fR60A);
                }
                fSintegra.Registros60M.Add(fR60M);
            }
        }

        static void RegistroTipo60A() {

            // Only the items not cancelled of finalized sales whose date falls within the period,
            // ends inclusive, are totalled.
            IList<VendaItem> v60 = fSessao.CreateCriteria<VendaItem>()
                .CreateAlias("Venda", "venda")
                .Add(Expression.Between("venda.Data", fdtInicial, fdtFinal))
                .Add(Restrictions.Eq("venda.Status", StatusVendaEnum.Finalizada))
                .Add(Restrictions.Eq("Cancelado", false))
                .List<VendaItem>();

            // One 60D per distinct sale Data, product and ICMS rate, with summed quantity and
            // value; for example two items of one product at one rate and one Data, quantities 2
            // and 3 and values 10 and 15, give a single record with 5 and 25.
            var listar60D = v60.GroupBy(r => new { func = r.Venda.Data, prod = r.Produto, aliquota = r.AliquotaICMS }).Select(f => new Registro60D() {
                NumSerie = "",
                Emissao = f.Key.func,
                Codigo = f.Key.prod.Id.ToString(),
                Quantidade = f.Sum(x => x.Quantidade),
                Valor = f.Sum(x => x.ValorTotal),
                // The rate with two implied decimals, so 17% gives "1700".
                StAliquota = (f.Key.aliquota * 100).ToString("0000"),
            }).ToList();

            foreach (var a60D in listar60D) {
                fSintegra.Registros60D.Add(a60D);
            }

            // Items are regrouped by product Id, month and year; MesAno puts the two-digit month
            // first, so month 3 gives "03" followed by the four-digit year.
            var listar60R = v60.GroupBy(r =>  new { a60prod = r.Produto.Id, a60mes = r.Venda.Data.Month, a60ano = r.Venda.Data.Year }).Select(f => new Registro60R() {
                MesAno = f.Key.a60mes.ToString().PadLeft(2, '0')
                             + f.Key.a60ano.ToString().PadLeft(4, '0'),
                Codigo = f.Key.a60prod.ToString(),
                Qtd = f.Sum(x => x.Quantidade),
                Valor = f.Sum(x => x.ValorTotal),
            });

            // The grouping is lazy and runs here, over the item list already loaded above, without
            // a new query.
            foreach (var a60R in listar60R) {
                fSintegra.Registros60R.Add(a60R);
            }                
        }
    }
}
