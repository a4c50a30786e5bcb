/*
 * Loads Stimulsoft report templates from the application's reports folder, fills their variables
 * from "name=value" strings, compiles and renders them, and then prints, shows or exports them as
 * PDF for movements, TEF receipts, cash withdrawals (sangria), cash additions (suprimento) and
 * sales. GerarRelatorio is the shared path: each Imprimir method builds its parameter list and
 * hands it over, and by default AdaptarConexaoRelatorio first points the template at the program's
 * local SQLite file. After output, most print methods fire the paper cutter of the printer held by
 * frmCaixa.Instancia. The Imprimir methods catch every exception and report it in a message box,
 * so callers never see failures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using zalviBex.Modelos;
using Stimulsoft.Report;
using System.IO;
using Stimulsoft.Report.Dictionary;
using System.Windows.Forms;
using zalviBex.Impressao;

namespace zalviBex.Util
{
    public class RelatorioUtil
    {
        /// <summary>
        /// Registra o adaptador SQLite (Stimulsoft.Report.SQLite) antes do primeiro relatório: o motor acha por ele o tipo do banco dos arquivos.
        /// </summary>
        static RelatorioUtil()
        {
            StiReport.RegisterAdapter(new StiSQLiteAdapterService());
        }

        public static ImpressoraNF GetImpressoraNF()
        {
            // The printer comes from frmCaixa.Instancia, so any method that cuts paper needs that
            // instance to exist.
            return frmCaixa.Instancia.ImpressoraNF;
        }

        /// <summary>
        /// Exibe o relatório de movimentação
        /// </summary>
        public static void ImprimirMovimentacao(Movimento movimento)
        {
            try
            {
                string nome_relatorio = Path.Combine(AppInfo.DiretorioAplicacao, AppInfo.PDV_RELATORIOS, AppInfo.PDV_RELATORIO_MOVIMENTACAO);
                // A missing template makes this method do nothing, with no message, so the
                // exception GerarRelatorio throws for missing files is not reached from here.
                if (File.Exists(nome_relatorio))
                {
                    StiReport report = GerarRelatorio(nome_relatorio, new[] { "movimento_id=" + movimento.Id });
                    // With automatic printing on, the report is sent to the printer and is still
                    // shown afterwards.
                    if (AppInfo.Configuracao.ImpressaoAutomatica) report.Print(false);
                    report.Show(true); // MOSTRAR O RELATÓRIO AQUI //
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao Imprimir: " + ex.Message);
            }
        }

        private static StiVariable GetVariableByName(StiReport relatorio, string nomeVariavel)
        {
            foreach (StiVariable variable in relatorio.Dictionary.Variables)
            {
                // The first variable whose name matches exactly, case included, wins; null lets
                // GerarRelatorio skip parameters the template does not declare.
                if (variable.Name == nomeVariavel) return variable;
            }
            return null;
        }

        public static StiReport GerarRelatorio(string arquivoRelatorio, string[] parametros = null, bool adaptarConexao = true)
        {
            // A name that is not an existing path as given is looked up in the reports folder,
            // which is how ImprimirSangria and ImprimirSuprimento can pass just the template
            // constant.
            if (!File.Exists(arquivoRelatorio)) arquivoRelatorio = Path.Combine(AppInfo.DiretorioAplicacao, AppInfo.PDV_RELATORIOS, arquivoRelatorio);
            if (File.Exists(arquivoRelatorio))
            {
                StiReport relatorio = new StiReport();
                relatorio.Load(arquivoRelatorio);

                if (adaptarConexao) AdaptarConexaoRelatorio(relatorio);// ADAPTA A CONEXÃO //

                if (parametros != null)
                {
                    foreach (string parametro in parametros)
                    {
                        // Only the first '=' separates name from value; the rest is joined back,
                        // so "Descricao=a=b" sets Descricao to "a=b", while "x" with no '=' sets x
                        // to null.
                        string[] parts = parametro.Split('=');
                        StiVariable variable = GetVariableByName(relatorio, parts[0]);
                        if (variable != null)
                        {
                            if (parts.Length > 1) variable.ValueObject = String.Join("=", parts.Skip(1));
                            else variable.ValueObject = null;
                        }
                    }
                }
                // Variables are set before Compile and Render, so the rendered pages that Print,
                // Show and ExportDocument use already hold the passed values.
                relatorio.Compile();
                relatorio.Render(); // GERAR O RELATÓRIO AQUI //
                return relatorio;
            }
            else
                throw new Exception("Erro ao Imprimir: arquivo de relatório não encontrado.");
        }

        /// <summary>
        /// Exibe o relatório do comprovante do TEF
        /// </summary>
        public static void ImprimirComprovanteTEF(String txtTEF)
        {
            try
            {
                string nome_relatorio = Path.Combine(AppInfo.DiretorioAplicacao, AppInfo.PDV_RELATORIOS, AppInfo.PDV_RELATORIO_TEF);
                if (File.Exists(nome_relatorio))
                {
                    StiReport report = GerarRelatorio(nome_relatorio, new[] { "txtTEF=" + txtTEF });
                    report.Show(true);
                    // The TEF receipt has no automatic-print step: it is only shown, then the
                    // paper is cut.
                    bool imprimiu = GetImpressoraNF().AcionarGuilhotina();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao Imprimir: " + ex.Message);
            }
        }

        /// <summary>
        /// Exibe o relatório Sangria
        /// </summary>
        public static void ImprimirSangria(Sangria sangria)
        {
            try
            {
                // The parameters are all text: Valor is formatted with two decimals in the current
                // culture, so 12.5 becomes "12.50" or "12,50", and VendaId takes the current
                // AppInfo.Movimento, not the withdrawal.
                string nome_relatorio = AppInfo.PDV_RELATORIO_SANGRIA;
                StiReport report = GerarRelatorio(nome_relatorio, new[] { "SangriaId=" + sangria.Id
                                                                        , "Descricao=" + sangria.Historico
                                                                        , "VendaId=" + AppInfo.Movimento.Id
                                                                        , "Valor=" + sangria.Valor.ToString("0.00")
                                                                        , "DataCadastro=" + sangria.Data.ToString(AppInfo.DTFORMAT) });

                if (AppInfo.Configuracao.ImpressaoAutomatica) report.Print(false);
                report.Show(true);
                bool imprimiu = GetImpressoraNF().AcionarGuilhotina();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao Imprimir Sangria: " + ex.Message);
            }
        }

        /// <summary>
        /// Exibe o relatório do Suprimento
        /// </summary>
        public static void ImprimirSuprimento(Suprimento suprimento)
        {
            try
            {
                string nome_relatorio = AppInfo.PDV_RELATORIO_SUPRIMENTO;
                StiReport report = GerarRelatorio(nome_relatorio, new[] { "SuprimentoId=" + suprimento.Id
                                                                        , "Descricao=" + suprimento.Historico
                                                                        , "VendaId=" + AppInfo.Movimento.Id
                                                                        , "Valor=" + suprimento.Valor.ToString("0.00")
                                                                        , "DataCadastro=" + suprimento.Data.ToString(AppInfo.DTFORMAT) });
                // Cutting happens only after the viewer call returns.
                if (report != null)
                {
                    if (AppInfo.Configuracao.ImpressaoAutomatica) report.Print(false);
                    report.Show(true);
                    bool imprimiu = GetImpressoraNF().AcionarGuilhotina();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao Imprimir Suprimento: " + ex.Message);
            }
        }

        /// <summary>
        /// Exibe o relatório de venda
        /// </summary>
        public static void ImprimirVenda(Venda venda, string urlNFCe = "",  bool exportarPDF = false, string nomeRelatorio = "nfce_termica.mrt")
        {
            try
            {
                string nome_relatorio = Path.Combine(AppInfo.DiretorioAplicacao, AppInfo.PDV_RELATORIOS, nomeRelatorio);
                if (File.Exists(nome_relatorio))
                {
                    // With the default empty urlNFCe the string is "UrlNFCe=", which splits into
                    // two parts and sets the variable to an empty string rather than null.
                    StiReport report = GerarRelatorio(nome_relatorio, new[] { "venda_id=" + venda.Id, "UrlNFCe=" + urlNFCe });
                    if (AppInfo.Configuracao.ImpressaoAutomatica) report.Print(false);

                    if (exportarPDF)
                    {                        
                        String diretorioRelatorio = Path.Combine(AppInfo.DiretorioAplicacao, AppInfo.PDV_RELATORIOS_GERADOS);
                        // The output folder is created on first export so ExportDocument has
                        // somewhere to write.
                        if (Directory.Exists(diretorioRelatorio) == false)
                        {
                            DirectoryInfo  di = Directory.CreateDirectory(diretorioRelatorio);
                        }
                        // The sale id is zero-padded to nine digits, so id 42 gives
                        // "000000042_relatorio_nfce.pdf", and the same path is then sent to the
                        // printer as a PDF.
                        report.ExportDocument(StiExportFormat.Pdf, Path.Combine(AppInfo.DiretorioAplicacao, AppInfo.PDV_RELATORIOS_GERADOS, venda.Id.ToString().PadLeft(9, '0') + @"_relatorio_nfce.pdf"));
                        bool imprimiu = GetImpressoraNF().ImprimirPDF(Path.Combine(AppInfo.DiretorioAplicacao, AppInfo.PDV_RELATORIOS_GERADOS, venda.Id.ToString().PadLeft(9, '0') + @"_relatorio_nfce.pdf"));

                    }
                    else
                    report.Show(true);
                    // The cutter fires on both branches, after the PDF print or after the preview.
                    bool cortou = GetImpressoraNF().AcionarGuilhotina();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao Imprimir: " + ex.Message);
            }
        }

        /// <summary>
        /// Replaces whatever connection the template was saved with by one to the program's local
        /// SQLite file, so templates run against the same data the program uses.
        /// </summary>
        public static void AdaptarConexaoRelatorio(StiReport report)
        {
            // No Password key: the program's own connection to the local file has none (SessionFactory).
            // A relative file name is in the program's folder, as for that connection.
            StiDatabase bancoDados = new StiSQLiteDatabase("Connection", String.Format("Data Source={0};Cache Size=4000;Pooling=True;Synchronous=Off",
                                                                                          Path.Combine(AppInfo.DiretorioAplicacao, AppInfo.ConexaoLocal.Servidor)));

            // A template with no database gets this one added; otherwise only the first entry is
            // replaced and any others are left as they are.
            if (report.Dictionary.Databases.Count == 0) report.Dictionary.Databases.Add(bancoDados);
            else report.Dictionary.Databases[0] = bancoDados;

            // ADAPTA OS DATASOURCES PARA A CONEXÃO PADRÃO //
            foreach (StiDataSource fonte in report.Dictionary.DataSources) fonte.Connect(report.Dictionary.DataStore, true);
        }
    }
}
