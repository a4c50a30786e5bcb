using System;
using System.Collections.Generic;
using System.Linq;
using FluentNHibernate.Conventions;
using zalviBex.Enums;
using zalviBex.Modelos;
using Cybevia.SINPED.Enums.SINTEGRA;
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
        /// The session is opened once, when the type is first used, and is shared by every call;
        /// the static fields also make generation non-reentrant.
        /// </summary>
        static ISession fSessao = OpenSessionUtil.OpenSession(AppInfo.ConexaoServidor);
        static Configuracao fConfiguracao = null;

        /// <summary>
        /// Gera arquivo de vendas por período.
        /// </summary>
        /// <param name="dataInicial">Data inicial da pesquisa</param>
        /// <param name="dataFinal">Data final da pesquisa</param>
        public static string GerarVendasPeriodo(DateTime dataInicial, DateTime dataFinal,
                                                string codigoConvenio, string codigoNatureza, string codigoFinalidade) {
            fSintegra = FabricaSintegra.Criar();
            fdtInicial = dataInicial;
            fdtFinal = dataFinal;
            // Record types 10 and 11 read this row, so a configuration with ID 1 must exist before
            // generating.
            fConfiguracao = fSessao.QueryOver<Configuracao>().Where(x => x.ID == 1).SingleOrDefault();

            // Type 10 and 11 records are created through the factory on fSintegra; the 60 methods
            // then append to its record lists.
            RegistroTipo10(codigoConvenio, codigoNatureza, codigoFinalidade);
            RegistroTipo11();
            RegistroTipo60();
            // This step also appends the 60A partial-total records, one per PAF_R03 row of each
            // closing.
            RegistroTipo60M();
            // This step appends the 60D daily and 60R monthly per-product records.
            RegistroTipo60A();

            FabricaSintegra.SalvarArquivoTemporario(fSintegra);
            return "";
        }       

        static void RegistroTipo10(string codigoConvenio, string codigoNatureza, string codigoFinalidade) {
            IRegistro10 r10 = FabricaSintegra.CriarRegistro10(fSintegra);
            r10.InscricaoEstadual = fConfiguracao.Ie;
            r10.InscricaoEstadualSubstitutoTributario = fConfiguracao.IeSubstTrib;
            r10.CNPJ = fConfiguracao.Cnpj;
            r10.Municipio = fConfiguracao.CodCidade == null ? "" : Validation.IsNumberSequence(fConfiguracao.CodCidade);
            r10.RazaoSocial = fConfiguracao.Nome;
            r10.Fax = fConfiguracao.Telefone;
            r10.DataInicial = fdtInicial;
            r10.DataFinal = fdtFinal;
            r10.CodigoIdentificacaoDoConvenio = codigoConvenio;
            r10.CodigoIdentificacaoNatureza = codigoNatureza;
            r10.CodigoIdentificacaoFinalidade = codigoFinalidade;
        }

        static void RegistroTipo11() {
            IRegistro11 r11 = FabricaSintegra.CriarRegistro11(fSintegra);
            r11.Endereco = fConfiguracao.Logradouro;
            r11.Bairro = fConfiguracao.Bairro;
            r11.CEP = fConfiguracao.Cep;
            r11.Contato = "";
            r11.Complemento = fConfiguracao.Complemento;
            r11.Numero = "";
            r11.Telefone = fConfiguracao.Telefone;
        }

        static void RegistroTipo60() {
        }

        static void RegistroTipo60M() {
            // Between includes both ends, so closings dated exactly on fdtInicial or fdtFinal are
            // included.
            IList<PAF_R02> listar02 = fSessao.CreateCriteria<PAF_R02>()
                .Add(Expression.Between("dtFechamento", fdtInicial, fdtFinal))
                .List<PAF_R02>();

            foreach (var vLinha02 in listar02) {
                var fR60M = new Registro60M();
                fR60M.NumeroSerieDeFabricacaoDoECF = "";
                fR60M.NumeroDoCaixa = "";
                fR60M.COOInicial = vLinha02.NumCOOInicial;
                fR60M.COOFinal = vLinha02.NumCOOFinal;
                fR60M.Data = vLinha02.DtFechamento;                
                fR60M.MeioIdentificacaoPafECF = "";
                fR60M.NumeroContadorDeReducoesZ = vLinha02.ReducoesZ.ToString();
                fR60M.Modelo = vLinha02.ModeloEcf;
                fR60M.ValorDaVendaBruta = vLinha02.VendaBruta;
                fR60M.ValorDoGrandeTotalFinal = vLinha02.GrandeTotal;

                // One query is issued per closing to fetch its partial totals.
                var listar03 = fSessao.CreateCriteria<PAF_R03>()
                    .Add(Expression.Eq("PAF_R02", vLinha02))
                    .List<PAF_R03>();

                foreach (var vLinha03 in listar03) {
                    //alimenta 60A
                    var fR60A = new Registro60A();
                    fR60A.SituacaoTributariaParcial = "";
                    // The date and model come from the parent closing, not from the partial-total
                    // row.
                    fR60A.Data = vLinha02.DtFechamento;
                    fR60A.Modelo = vLinha02.ModeloEcf;
                    fR60A.NumeroDoCaixa = vLinha03.NumCaixa;
                    fSintegra.Registros60A.Add(fR60A);
                }
                fSintegra.Registros60M.Add(fR60M);
            }
        }

        static void RegistroTipo60A() {

            // Only finalized sales whose date falls within the period, ends inclusive, are
            // totalled.
            IList<VendaItem> v60 = fSessao.CreateCriteria<VendaItem>()
                .CreateAlias("Venda", "venda")
                .Add(Expression.Between("venda.DtVenda", fdtInicial, fdtFinal))
                .Add(Restrictions.Eq("venda.Status", StatusVendaEnum.Finalizada))
                .List<VendaItem>();

            // One 60D record per distinct sale date, product and tax rate. Within one NHibernate
            // session the same product row maps to the same instance, so grouping by the entity
            // merges its items.
            var listar60D = v60.GroupBy(r => new { func = r.Venda.DtVenda, prod = r.Produto, aliquota = r.Venda.Aliquota }).Select(f => new Registro60D() {
                NumeroSerieDeFabricacaoDoECF = "",
                Data = f.Key.func,
                CodigoDoProdutoOuServico = f.Key.prod.ID.ToString(),
                Quantidade = f.Sum(x => x.Quantidade),
                ValorLiquido = f.Sum(x => x.VlTotalProduto),
                SituacaoTributaria = f.Key.aliquota,
                ValorAcumuladoDeDesconto = f.Sum(x => x.ValorDesconto),
                ValorAcumuladoDeAcrescimo = f.Sum(x => x.ValorAcrescimo)
            }).ToList();

            foreach (var a60D in listar60D) {
                fSintegra.Registros60D.Add(a60D);
            }

            // One 60R record per product per calendar month, summed across all dates and tax
            // rates. March 2024 gives "032024".
            var listar60R = v60.GroupBy(r =>  new { a60prod = r.Produto.ID, a60mes = r.Venda.DtVenda.Month, a60ano = r.Venda.DtVenda.Year }).Select(f => new Registro60R() {
                MesEAnoDeReferencia = f.Key.a60mes.ToString().PadLeft(2, '0')
                             + f.Key.a60ano.ToString().PadLeft(4, '0'),
                CodigoDoProdutoOuServico = "",
                CodigoDaAgregacao = f.Key.a60prod.ToString(),
                SomaDoCampoQuantidadeDoRegistro60D = f.Sum(x => x.Quantidade),
                SomaDoCampoValorLiquidoDoRegistro60D = f.Sum(x => x.VlTotalProduto),
                SomaDoCampoValorAcumuladoDeDescontoDoRegistro60D = f.Sum(x => x.ValorDesconto)
            });

            foreach (var a60R in listar60R) {
                fSintegra.Registros60R.Add(a60R);
            }                
        }
    }
}
