using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using NHibernate;
using zalviBex.Enums;
using zalviBex.Modelos;
using zalviBex.Util;

namespace zalviBex.Tests.NFCe
{
    /// <summary>
    /// The register with the NFC-e emitter, inside a PastaPrograma's AppDomain: the program's
    /// start (database, configuration, operator, register screen), then sales opened and finished
    /// by frmCaixa's own IniciarVenda, CancelarItem and FinalizarVenda. Items go through the
    /// emitter's VenderItem and are saved and totalled as frmCaixa.VenderItem does, whose
    /// receipt-roll line stops on a hidden value.
    /// </summary>
    public class Caixa : MarshalByRefObject
    {
        private readonly Dictionary<TipoTituloEnum, Titulo> titulos = new Dictionary<TipoTituloEnum, Titulo>();
        private readonly List<Produto> produtos = new List<Produto>();

        public void Abrir()
        {
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-BR");
            Info.CarregarInformacoes();
            Program.AbrirBanco();
            ISession sessao = AppInfo.ConexaoLocal.Sessao;
            AppInfo.Funcionario = sessao.QueryOver<Correntista>().Where(c => c.Usuario != null).Take(1).SingleOrDefault();

            Configuracao c = AppInfo.Configuracao;
            c.ModoTrabalhoFiscal = ModoTrabalhoFiscalEnum.NFCE;
            c.NFE_WebServices = "SP";
            c.RazaoSocial = "LOJA TESTE"; c.IE_RG = "111111111111"; c.UF = "SP";
            c.TipoImpressora = TipoImpressoraEnum.Spool;
            c.NaoExibirRetornoNFCe = true;

            var tributo = new Tributo { Descricao = "Simples Nacional", CSOSN = "0102" };
            sessao.Save(tributo);
            produtos.Add((Produto)sessao.Merge(new Produto { Id = 1, Descricao = "Arroz 5kg", CodigoBarra = "7890000000017", CodigoReferencia = "ARZ 5", ValorVenda = 20m, CFOP = "5102", NCM = "10063021", Tributo = tributo }));
            produtos.Add((Produto)sessao.Merge(new Produto { Id = 2, Descricao = "Feijao 1kg", CodigoBarra = "7890000000024", CodigoReferencia = "FJ1", ValorVenda = 7.5m, CFOP = "5102", NCM = "07133319", Tributo = tributo }));
            foreach (TipoTituloEnum tipo in Enum.GetValues(typeof(TipoTituloEnum)))
            {
                titulos[tipo] = new Titulo { Descricao = tipo.ToString(), TipoTitulo = tipo, CodigoPDV = ((int)tipo + 1).ToString(), PermitirPDV = true, DescricaoECF = tipo.ToString() };
                sessao.Save(titulos[tipo]);
            }
            sessao.Flush();

            new frmCaixa();
        }

        /// <summary>
        /// One sale of 2 x Arroz 5kg (40.00) and 1 x Feijao 1kg (7.50), the item at
        /// <paramref name="cancelar"/> cancelled, paid with 50.00 in the given title, under the
        /// given issuer CNPJ and NFC-e series. Returns the sale as saved and its DANFCe.
        /// </summary>
        public Dictionary<string, string> Vender(string cnpj, string serie, TipoTituloEnum titulo = TipoTituloEnum.Dinheiro, int cancelar = 0)
        {
            AppInfo.Configuracao.CNPJ_CPF = cnpj;
            AppInfo.Configuracao.SerieNFCe = serie;
            frmCaixa caixa = frmCaixa.Instancia;
            caixa.IniciarVenda();
            Venda venda = caixa.Venda;

            Vender(produtos[0], 2m);
            Vender(produtos[1], 1m);
            if (cancelar > 0)
                caixa.CancelarItem(cancelar);

            var parcela = new VendaPag { Titulo = titulos[titulo], ValorInformado = 50m, ValorPago = venda.ValorLiquido, ValorTroco = 50m - venda.ValorLiquido, DataVencimento = DateTime.Today };
            using (new frmFechamentoVenda())
                if (!caixa.FinalizarVenda(new List<VendaPag> { parcela }, false, true))
                    return null;

            string danfce = Path.Combine(AppInfo.DiretorioAplicacao, AppInfo.PDV_RELATORIOS_GERADOS, venda.Id.ToString().PadLeft(9, '0') + "_relatorio_nfce.pdf");
            using (ISession sessao = AppInfo.ConexaoLocal.Factory.OpenSession())
            {
                Venda salva = sessao.Get<Venda>(venda.Id);
                return new Dictionary<string, string>
                {
                    ["cStat"] = salva.cStat.ToString(),
                    ["Chave"] = salva.ChaveAcesso,
                    ["Protocolo"] = salva.Protocolo,
                    ["RetornoWS"] = salva.RetornoWS,
                    ["XML"] = salva.XML,
                    ["Numero"] = salva.NumeroNFCe.ToString(),
                    ["Serie"] = salva.SerieNFCe.ToString(),
                    ["NumeroAnterior"] = salva.NumeroNFCeAnterior.ToString(),
                    ["ChaveAnterior"] = salva.ChaveAcessoAnterior,
                    ["DANFCe"] = File.Exists(danfce) ? File.ReadAllText(danfce) : null,
                };
            }
        }

        /// <summary>The sale's item built, handed to the emitter, saved and totalled as frmCaixa.VenderItem does.</summary>
        private void Vender(Produto produto, decimal quantidade)
        {
            Venda venda = frmCaixa.Instancia.Venda;
            decimal valor = produto.ValorVenda * quantidade;
            var item = new VendaItem { Quantidade = quantidade, ValorUnitario = produto.ValorVenda, Descricao = produto.Descricao, Sequencia = venda.Items.Count + 1, Produto = produto, ValorBruto = valor, ValorTotal = valor, ValorLiquido = valor };
            if (!frmCaixa.Instancia.Emissor.VenderItem(item))
                return;

            item.Venda = venda;
            using (ITransaction transacao = AppInfo.ConexaoLocal.Sessao.BeginTransaction())
            {
                AppInfo.ConexaoLocal.Sessao.Save(item);
                transacao.Commit();
            }
            venda.ValorBruto += item.ValorBruto;
            venda.ValorLiquido += item.ValorLiquido;
            venda.Items.Add(item);
        }

        /// <summary>The series' sales gone from this database, as after restoring an older copy of it.</summary>
        public void PerderVendas(string serie)
        {
            foreach (string tabela in new[] { "VendaPag", "VendaItem" })
                AppInfo.ConexaoLocal.Sessao.CreateSQLQuery("delete from " + tabela + " where Venda_id in (select Id from Venda where SerieNFCe = :serie)").SetParameter("serie", int.Parse(serie)).ExecuteUpdate();
            AppInfo.ConexaoLocal.Sessao.CreateSQLQuery("delete from Venda where SerieNFCe = :serie").SetParameter("serie", int.Parse(serie)).ExecuteUpdate();
        }
    }
}
