using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using NHibernate;
using zalviBex.Enums;
using zalviBex.Modelos;
using zalviBex.Tests.Apoio;

namespace zalviBex.Tests.Ecf
{
    /// <summary>
    /// Runs the register's ECF emitter inside a PastaPrograma's AppDomain: the terminal set to
    /// PAF-ECF with the printer on COM1 (ECF_COM1.txt beside the exe), two products and the cash
    /// title in the local database, and EmissorECF initialised as frmCaixa does. Each call runs
    /// under pt-BR, as Program.Main sets it.
    /// </summary>
    public class CaixaECF : MarshalByRefObject
    {
        private EmissorECF emissor;
        private ISession sessao;
        private Produto arroz, feijao;
        private Titulo dinheiro;
        private Venda ultimaVenda;

        private static T EmPtBR<T>(Func<T> acao)
        {
            CultureInfo anterior = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            try { return acao(); }
            finally { Thread.CurrentThread.CurrentCulture = anterior; }
        }

        private static void EmPtBR(Action acao)
        {
            EmPtBR(() => { acao(); return 0; });
        }

        public void Iniciar(bool semImpressora = false)
        {
            EmPtBR(() =>
            {
                Info.CarregarInformacoes();
                AppInfo.ConexaoLocal.InicializarConexao(true);
                AppInfo.ConexaoLocal.Factory.Update();
                Program.CarregarConfiguracao();

                Configuracao c = AppInfo.Configuracao;
                c.ModoTrabalhoFiscal = ModoTrabalhoFiscalEnum.PAFECF;
                c.ModeloImpressora = semImpressora ? ModeloImpressoraEnum.Nenhum : ModeloImpressoraEnum.ECFVirtual;
                c.PortaImpressora = "COM1";
                c.CNPJ_CPF = "12.345.678/0001-95";
                c.IE_RG = "111222333";
                c.RazaoSocial = "Mercado Teste Ltda";
                c.UF = "SP";

                sessao = AppInfo.ConexaoLocal.Sessao;
                var tributo = new Tributo { Descricao = "ICMS 18", CST = "00", Aliquota = 18m, AliquotaECF = "18" };
                var unidade = new Unidade { Sigla = "UN", Descricao = "Unidade" };
                sessao.Save(tributo);
                sessao.Save(unidade);
                arroz = (Produto)sessao.Merge(new Produto { Id = 1, Descricao = "Arroz 5kg", ValorVenda = 20m, Tributo = tributo, Unidade = unidade });
                feijao = (Produto)sessao.Merge(new Produto { Id = 2, Descricao = "Feijao 1kg", ValorVenda = 7.5m, Tributo = tributo, Unidade = unidade });
                dinheiro = new Titulo { Descricao = "Dinheiro", DescricaoECF = "Dinheiro", TipoTitulo = TipoTituloEnum.Dinheiro, CodigoPDV = "1", PermitirPDV = true };
                sessao.Save(dinheiro);
                sessao.Flush();

                emissor = new EmissorECF();
                if (!emissor.InicializarEquipamento())
                    throw new Exception("ECF não inicializado");
            });
        }

        /// <summary>
        /// A sale as frmCaixa makes it: the coupon opened, 1 Arroz (20.00) and 2 Feijao (15.00)
        /// sold, the Arroz cancelled when asked, paid in cash and closed. Returns the items'
        /// numbers as the printer gave them, the sale's COO and series and the printer's COO
        /// and series after it.
        /// </summary>
        public Dictionary<string, string> Vender(bool cancelarArroz)
        {
            return EmPtBR(() =>
            {
                Venda venda = new Venda { Data = emissor.ECF.DataHora.Date, Hora = emissor.ECF.DataHora.ToString("HH:mm:ss") };
                sessao.Save(venda);
                emissor.IniciarVenda(venda);

                foreach (var v in new[] { Tuple.Create(arroz, 1m), Tuple.Create(feijao, 2m) })
                {
                    VendaItem item = new VendaItem { Venda = venda, Produto = v.Item1, Descricao = v.Item1.Descricao, Quantidade = v.Item2,
                        ValorUnitario = v.Item1.ValorVenda, ValorBruto = v.Item1.ValorVenda * v.Item2, ValorTotal = v.Item1.ValorVenda * v.Item2,
                        ValorLiquido = v.Item1.ValorVenda * v.Item2 };
                    emissor.VenderItem(item);
                    sessao.Save(item);
                    venda.Items.Add(item);
                }
                if (cancelarArroz)
                {
                    emissor.CancelarItem(venda.Items[0]);
                    venda.Items[0].Cancelado = true;
                }
                venda.ValorBruto = venda.ValorLiquido = venda.Items.Where(i => !i.Cancelado).Sum(i => i.ValorLiquido);

                emissor.Subtotalizar(venda.ValorDesconto, venda.ValorAcrescimo);
                emissor.EfetuarPagamento(venda.ValorLiquido, dinheiro.DescricaoECF);
                emissor.FinalizarVenda("", "");

                VendaPag pagamento = new VendaPag { Sequencia = 1, Venda = venda, Titulo = dinheiro, ValorInformado = venda.ValorLiquido,
                    ValorPago = venda.ValorLiquido, DataVencimento = venda.Data };
                sessao.Save(pagamento);
                venda.Pagamentos.Add(pagamento);
                venda.ValorPago = venda.ValorLiquido;
                venda.Status = StatusVendaEnum.Finalizada;
                sessao.Flush();
                ultimaVenda = venda;

                return new Dictionary<string, string>
                {
                    ["Sequencias"] = string.Join(" ", venda.Items.Select(i => i.Sequencia)),
                    ["COO"] = venda.COO, ["SerieECF"] = venda.SerieECF,
                    ["NumCOO"] = emissor.ECF.NumCOO, ["NumSerie"] = emissor.ECF.NumSerie,
                };
            });
        }

        /// <summary>The printer's counters and the day's totals as the program reads them.</summary>
        public Dictionary<string, string> Contadores()
        {
            var z = emissor.ECF.DadosReducaoZClass;
            return new Dictionary<string, string>
            {
                ["COO"] = int.Parse(emissor.ECF.NumCOO).ToString(), ["CRZ"] = int.Parse(emissor.ECF.NumCRZ).ToString(),
                ["VendaBruta"] = z.ValorVendaBruta.ToString("0.00", CultureInfo.InvariantCulture),
                ["Cancelamentos"] = z.CancelamentoICMS.ToString("0.00", CultureInfo.InvariantCulture),
                ["ReducaoZPendente"] = emissor.ReducaoZPendente.ToString(),
            };
        }

        /// <summary>The last sale cancelled through the emitter, as frmCaixa.CancelarUltimaVenda does.</summary>
        public void CancelarUltimaVenda()
        {
            EmPtBR(() => emissor.CancelarUltimaVenda(ultimaVenda));
        }

        /// <summary>Opens a coupon for a new sale and sells one Arroz.</summary>
        public void AbrirVenda()
        {
            EmPtBR(() =>
            {
                Venda venda = new Venda { Data = DateTime.Today };
                sessao.Save(venda);
                emissor.IniciarVenda(venda);
                emissor.VenderItem(new VendaItem { Venda = venda, Produto = arroz, Descricao = arroz.Descricao, Quantidade = 1m, ValorUnitario = 20m });
            });
        }

        /// <summary>The open sale subtotalled, paid in cash and closed.</summary>
        public void FecharVenda()
        {
            EmPtBR(() => { emissor.Subtotalizar(); emissor.EfetuarPagamento(20m, "Dinheiro"); emissor.FinalizarVenda(); });
        }

        public void CancelarVenda()
        {
            EmPtBR(() => emissor.CancelarVenda());
        }

        public void EfetuarPagamento(string forma)
        {
            EmPtBR(() => emissor.EfetuarPagamento(20m, forma));
        }

        public string IndiceFormaPagamento(string forma)
        {
            return emissor.IndiceFormaPagamento(forma);
        }

        public void LeituraX()
        {
            EmPtBR(() => emissor.LeituraX());
        }

        /// <summary>
        /// The printer's day left open until yesterday, as when the terminal is started the next
        /// day: its memory file gets yesterday as the movement date and the printer is read again.
        /// </summary>
        public void PassarDia()
        {
            string arquivo = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ECF_COM1.txt");
            File.WriteAllLines(arquivo, File.ReadAllLines(arquivo).Select(l => l.StartsWith("Movimento=")
                ? "Movimento=" + DateTime.Today.AddDays(-1).ToString("yyyyMMdd") : l).ToArray());
            emissor.ECF.Ativar();
        }

        /// <summary>
        /// The Reducao Z as the menu's F9 runs it; its error dialogs are answered and returned.
        /// </summary>
        public List<string> ReducaoZ()
        {
            return EmPtBR(() =>
            {
                using (Dialogos dialogos = new Dialogos())
                {
                    emissor.ReducaoZ();
                    return dialogos.Vistos;
                }
            });
        }

        /// <summary>The Reducoes Z (R02) saved, with their partial totals (R03), in a new session.</summary>
        public List<string> ReducoesGravadas()
        {
            using (ISession s = AppInfo.ConexaoLocal.Factory.OpenSession())
                return s.QueryOver<PAF_R02>().List().Select(r => string.Format(CultureInfo.InvariantCulture,
                    "CRZ {0} COO {1} movimento {2:yyyyMMdd} bruta {3:0.00} | {4}", r.CRZ, r.COO, r.DataMovimento, r.VendaBruta,
                    string.Join(" ", s.QueryOver<PAF_R03>().Where(t => t.R02 == r).List()
                        .Where(t => t.ValorAcumulado != 0).Select(t => t.TotalizadorParcial + "=" + t.ValorAcumulado.ToString("0.00", CultureInfo.InvariantCulture))))).ToList();
        }

        /// <summary>The other documents the printer events recorded (R06): name and COO.</summary>
        public List<string> DocumentosGravados()
        {
            using (ISession s = AppInfo.ConexaoLocal.Factory.OpenSession())
                return s.QueryOver<PAF_R06>().List().Select(r => r.Denominacao + " " + int.Parse(r.COO)).ToList();
        }

        /// <summary>A finished DAV budget (D2/D3) of Feijao for a named customer.</summary>
        public void GravarDAV()
        {
            var dav = new Orcamento { Numero = "DAV0000000042", TipoOrcamento = "1", Status = StatusOrcamentoEnum.Finalizado, DataEmissao = DateTime.Today,
                NomeCliente = "Maria Silva", CNPJ_CPF = "123.456.789-09", ValorBruto = 15m, ValorLiquido = 15m };
            sessao.Save(dav);
            sessao.Save(new OrcamentoItem { Orcamento = dav, Produto = feijao, Descricao = feijao.Descricao, Sequencia = 1, Quantidade = 2m,
                ValorUnitario = 7.5m, ValorBruto = 15m, ValorLiquido = 15m });
            sessao.Flush();
        }

        /// <summary>A second printer registered on the server.</summary>
        public void GravarImpressora()
        {
            sessao.Save(new PAF_Impressora { Serie = "BE0123", Marca = "Bematech", Modelo = "MP-4000" });
            sessao.Flush();
        }

        /// <summary>A finished sale of today (COO 77) of a product that has no unit.</summary>
        public void GravarVendaSemUnidade()
        {
            var sal = (Produto)sessao.Merge(new Produto { Id = 3, Descricao = "Sal 1kg", ValorVenda = 2m });
            var venda = new Venda { Data = DateTime.Today, Hora = "10:00:00", Status = StatusVendaEnum.Finalizada, COO = "77", ValorBruto = 2m, ValorLiquido = 2m };
            sessao.Save(venda);
            sessao.Save(new VendaItem { Venda = venda, Sequencia = 1, Produto = sal, Descricao = sal.Descricao, Quantidade = 1m, ValorUnitario = 2m, ValorTotal = 2m });
            sessao.Flush();
        }

        /// <summary>The R01 row (developer and program identification) that the PAF-ECF file needs.</summary>
        public void GravarR01()
        {
            sessao.Save(new PAF_R01 { CNPJ_SH = "98.765.432/0001-10", IE_SH = "ISENTO", IM_SH = "123", Denominacao_SH = "Software House Ltda",
                NomePAFECF = "zalviBex", VersaoPAFECF = "1.0", MD5PAFECF = "0123456789ABCDEF0123456789ABCDEF",
                DataInicial = new DateTime(2020, 1, 5), DataFinal = new DateTime(2030, 1, 5), VersaoER = "02.06" });
            sessao.Flush();
        }

        /// <summary>
        /// Runs one of the emitter's PAF-ECF functions as frmRelatorios does, for today, and
        /// returns the file it wrote.
        /// </summary>
        public string Gerar(string funcao)
        {
            return EmPtBR(() =>
            {
                DateTime hoje = DateTime.Today;
                switch (funcao)
                {
                    case "MFD": return emissor.GerarArquivoMFD(hoje, hoje);
                    case "LMFC": return emissor.GerarLMFC("1", "1", false);
                    case "LMFS": return emissor.GerarLMFS(hoje, hoje, false);
                    case "Cotepe": return emissor.GerarLMFCCotepe1704(hoje, hoje);
                    case "MF": return emissor.GerarArquivoMF();
                    default: return emissor.RegistrosPAFECF(hoje, hoje);
                }
            });
        }
    }
}
