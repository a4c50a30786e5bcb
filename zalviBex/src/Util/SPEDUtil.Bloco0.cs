using System;
using System.Linq;
using Cybevia.SINPED.Interop.Enums;
using Cybevia.SINPED.Interop.Interfaces.SPED;
using NHibernate.Criterion;
using zalviBex.Modelos;

namespace zalviBex.Util
{
 
    /// <summary>
    /// Classe de Utilidades para o SPED
    /// </summary>
    public static partial class SPEDUtil
    {
        /// <summary>
        /// Bloco 0 (empresa, período, participantes, unidades e itens das notas e vendas do
        /// período) e os blocos G e H, declarados sem dados.
        /// </summary>
        private static void BuildSpedFiscalBlocks(DateTime dataInicial, DateTime dataFinal, string codigoVersao, string codigoFinalidade, string codigoPerfil)
        {
            // The company is the configuration row with Id 1, the one SINTEGRAUtil reads too.
            Configuracao empresa = session.QueryOver<Configuracao>().Where(x => x.Id == 1).SingleOrDefault();
            var r0000 = spedFiscal.Bloco0.Registro0000;
            r0000.COD_VER = ParseCodVer(codigoVersao);
            r0000.COD_FIN = ParseCodFin(codigoFinalidade);
            r0000.IND_PERFIL = ParseIndPerfil(codigoPerfil);
            r0000.IND_ATIV = IndAtivEnum.atOutros;
            r0000.DT_INI = dataInicial;
            r0000.DT_FIN = dataFinal;
            r0000.NOME = empresa.RazaoSocial;
            r0000.CNPJ = empresa.CNPJ_CPF;
            r0000.UF = empresa.UF;
            r0000.IE = empresa.IE_RG;
            r0000.COD_MUN = empresa.Cidade != null ? empresa.Cidade.CodigoIbge : "";
            r0000.IM = empresa.InscricaoMunicipal;
            var r0005 = spedFiscal.Bloco0.Registro0005;
            r0005.FANTASIA = empresa.NomeFantasia;
            r0005.CEP = empresa.CEP;
            r0005.ENDERECO = empresa.Logradouro;
            r0005.NUM = empresa.Numero;
            r0005.BAIRRO = empresa.Bairro;
            r0005.FONE = empresa.Telefone;

            // Each participant, unit and item once, as block C refers to them by code.
            var notas = session.CreateCriteria<NotaFiscal>()
                               .Add(Restrictions.Between("DataEmissao", dataInicial, dataFinal))
                               .List<NotaFiscal>();
            var itensVenda = session.CreateCriteria<VendaItem>()
                                    .CreateAlias("Venda", "Venda")
                                    .Add(Restrictions.Between("Venda.Data", dataInicial, dataFinal))
                                    .List<VendaItem>();
            var produtos = notas.SelectMany(n => n.Items).Select(i => i.Produto)
                                .Concat(itensVenda.Select(i => i.Produto))
                                .Where(p => p != null).GroupBy(p => p.Id).Select(g => g.First()).ToList();
            foreach (var cliente in notas.Select(n => n.Cliente).Where(c => c != null).GroupBy(c => c.Id).Select(g => g.First()))
                spedFiscal.Bloco0.Registros0150.Add(DelegateCache.Instance.BuildRegistro0150(cliente));
            foreach (var unidade in produtos.Select(p => p.Unidade).Where(u => u != null).GroupBy(u => u.Id).Select(g => g.First()))
                spedFiscal.Bloco0.Registros0190.Add(DelegateCache.Instance.BuildRegistro0190(unidade));
            foreach (var produto in produtos)
                spedFiscal.Bloco0.Registros0200.Add(DelegateCache.Instance.BuildRegistro0200(produto));

            spedFiscal.BlocoG.RegistroG001.IND_MOV = IndMovEnum.imSemDados;
            spedFiscal.BlocoH.RegistroH001.IND_MOV = IndMovEnum.imSemDados;
        }

        internal sealed partial class DelegateCache
        {
            /// <summary>
            /// The day of the sale, so the sales of one day fall in one group.
            /// </summary>
            internal DataHolder<DateTime> GetVendaDateKey(Venda venda)
            {
                return new DataHolder<DateTime>(venda.Data.Date);
            }

            /// <summary>
            /// One Venda standing for a day's sales: the day and the sum of their net values.
            /// </summary>
            internal Venda BuildDailySummary(IGrouping<DataHolder<DateTime>, Venda> grupo)
            {
                return new Venda { Data = grupo.Key.Item1, ValorLiquido = grupo.Sum(v => v.ValorLiquido) };
            }

            internal decimal GetRegistroE116Value(IRegistroE116 registro)
            {
                return registro.VL_OR;
            }
        }
    }

    /// <summary>
    /// Grouping key of three values; two keys are equal when their three values are.
    /// </summary>
    internal sealed class CompositeKey<T1, T2, T3> : Tuple<T1, T2, T3>
    {
        public CompositeKey(T1 item1, T2 item2, T3 item3) : base(item1, item2, item3) { }
    }

    /// <summary>
    /// Grouping key of one value; two keys are equal when their values are.
    /// </summary>
    internal sealed class DataHolder<T> : Tuple<T>
    {
        public DataHolder(T item1) : base(item1) { }
    }
}
