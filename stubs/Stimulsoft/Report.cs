// Stand-in for the report engine (Stimulsoft namespaces): the report itself. It loads its own plain
// text report file, connects the dictionary's databases through the registered data adapters, fills
// the text lines with variables and data rows, and shows, prints (to a file) or exports the result.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Expressions;

namespace Stimulsoft.Report
{
    public enum StiExportFormat { Pdf }

    public static class StiOptions
    {
        public static class Engine { public static bool HideExceptions { get; set; } }
        public static class Dictionary { public static int QueryBuilderConnectTimeout { get; set; } = 30; }
    }

    /// <summary>
    /// Relatório. O arquivo tem uma declaração por linha ("#" inicia comentário):
    /// <c>database Nome Tipo: conexão</c>, <c>source Nome Banco: SQL</c>,
    /// <c>parameter Fonte @nome Tipo: expressão</c>, <c>variable Nome: valor</c>,
    /// <c>text: modelo</c> (uma linha) e <c>row Fonte: modelo</c> (uma linha por registro da fonte).
    /// No modelo, {Variavel} e {Fonte.Coluna} (com formato opcional, {Fonte.Valor:0.00}) são trocados pelos valores.
    /// </summary>
    public class StiReport
    {
        public static bool HideMessages { get; set; }

        private readonly List<(string Fonte, string Modelo)> itens = new List<(string, string)>();
        private List<string> linhas;
        private string nome = "Relatorio";

        public StiDictionary Dictionary { get; private set; } = new StiDictionary();

        /// <summary>Registra o adaptador que conecta os bancos cujo tipo o indica (por exemplo o do SQLite).</summary>
        public static void RegisterAdapter(StiSqlAdapterService adapter) => StiSqlAdapterService.Registered.Add(adapter);

        /// <summary>Valor de uma variável do relatório; a atribuição cria a variável, se faltar.</summary>
        public object this[string name]
        {
            get => Dictionary.Variables.Find(v => v.Name == name)?.ValueObject;
            set
            {
                StiVariable variavel = Dictionary.Variables.Find(v => v.Name == name);
                if (variavel == null) Dictionary.Variables.Add(variavel = new StiVariable { Name = name });
                variavel.ValueObject = value;
            }
        }

        public void Load(string path)
        {
            Dictionary = new StiDictionary();
            itens.Clear();
            linhas = null;
            nome = Path.GetFileNameWithoutExtension(path);
            string[] arquivo = File.ReadAllLines(path);
            for (int n = 0; n < arquivo.Length; n++)
            {
                string linha = arquivo[n].TrimStart();
                if (linha.Length == 0 || linha.StartsWith("#")) continue;
                int separador = linha.IndexOf(':');
                string[] cab = separador < 0 ? new string[0] : linha.Substring(0, separador).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                string resto = separador < 0 ? "" : linha.Substring(separador + 1);
                if (resto.StartsWith(" ")) resto = resto.Substring(1);
                string chave = cab.Length == 0 ? "" : cab[0] + "/" + cab.Length;
                switch (chave)
                {
                    case "database/3":
                        Type tipo = StiSqlAdapterService.Registered.Select(a => a.GetType().Assembly).Distinct().SelectMany(a => a.GetTypes())
                            .FirstOrDefault(t => t.Name == cab[2] && typeof(StiSqlDatabase).IsAssignableFrom(t))
                            ?? throw Erro(path, n, "tipo de banco sem adaptador registrado: " + cab[2]);
                        Dictionary.Databases.Add((StiSqlDatabase)Activator.CreateInstance(tipo, cab[1], resto.Trim()));
                        break;
                    case "source/3":
                        StiSqlDatabase banco = Dictionary.Databases.OfType<StiSqlDatabase>().FirstOrDefault(d => d.Name == cab[2])
                            ?? throw Erro(path, n, "banco não declarado: " + cab[2]);
                        Type tipoFonte = StiSqlAdapterService.Find(banco.AdapterType).GetDataSourceType();
                        Dictionary.DataSources.Add((StiDataSource)Activator.CreateInstance(tipoFonte, cab[2], cab[1], cab[1], resto.Trim()));
                        break;
                    case "parameter/4":
                        StiSqlSource fonte = Dictionary.DataSources.OfType<StiSqlSource>().FirstOrDefault(f => f.Name == cab[1])
                            ?? throw Erro(path, n, "fonte não declarada: " + cab[1]);
                        StiDataParameter parametro = fonte.AddParameter();
                        parametro.Name = cab[2];
                        parametro.Type = Convert.ToInt32(Enum.Parse(fonte.GetParameterTypesEnum(), cab[3]));
                        parametro.Expression = resto.Trim();
                        break;
                    case "variable/2":
                        Dictionary.Variables.Add(new StiVariable { Name = cab[1], ValueObject = resto.Trim() });
                        break;
                    case "text/1":
                        itens.Add((null, resto));
                        break;
                    case "row/2":
                        itens.Add((cab[1], resto));
                        break;
                    default:
                        throw Erro(path, n, "linha inválida: " + arquivo[n]);
                }
            }
        }

        private static Exception Erro(string path, int n, string mensagem) => new FormatException(path + ":" + (n + 1) + ": " + mensagem);

        /// <summary>O relatório do stand-in não tem código a compilar.</summary>
        public void Compile() { }

        /// <summary>Conecta os bancos e fontes (com os valores atuais das variáveis) e monta as linhas.</summary>
        public void Render()
        {
            Dictionary.Connect();
            List<string> resultado = new List<string>();
            foreach (var item in itens)
            {
                if (item.Fonte == null) resultado.Add(StiTextExpression.Fill(item.Modelo, Dictionary, null, null));
                else
                {
                    StiDataSource fonte = Dictionary.DataSources.FirstOrDefault(f => f.Name == item.Fonte);
                    if (fonte?.DataTable == null) continue;
                    foreach (DataRow registro in fonte.DataTable.Rows) resultado.Add(StiTextExpression.Fill(item.Modelo, Dictionary, fonte, registro));
                }
            }
            linhas = resultado;
        }

        private List<string> Linhas
        {
            get
            {
                if (linhas == null) Render();
                return linhas;
            }
        }

        /// <summary>Mostra as linhas geradas numa janela.</summary>
        public void Show(bool modal)
        {
            Form form = new Form { Text = nome, Width = 520, Height = 640, StartPosition = FormStartPosition.CenterScreen };
            form.Controls.Add(new TextBox
            {
                Multiline = true, ReadOnly = true, WordWrap = false, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill,
                Font = new Font(FontFamily.GenericMonospace, 9), Lines = Linhas.ToArray()
            });
            if (modal) using (form) form.ShowDialog();
            else form.Show();
        }

        /// <summary>Imprime gravando as linhas num arquivo da pasta Impressao ao lado do programa.</summary>
        public void Print(bool showPrintDialog)
        {
            string pasta = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Impressao");
            Directory.CreateDirectory(pasta);
            File.WriteAllLines(Path.Combine(pasta, nome + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + ".txt"), Linhas);
        }

        /// <summary>Grava as linhas geradas, como texto, no arquivo indicado.</summary>
        public void ExportDocument(StiExportFormat format, string file) => File.WriteAllLines(file, Linhas);
    }
}

namespace Stimulsoft.Report.Expressions
{
    /// <summary>Troca {Variavel} e {Fonte.Coluna[:formato]} de um modelo pelos valores; nomes desconhecidos ficam como estão.</summary>
    internal static class StiTextExpression
    {
        private static readonly Regex Campo = new Regex(@"\{([^{}:]+)(?::([^{}]*))?\}");

        internal static string Fill(string modelo, StiDictionary dicionario, StiDataSource fonteAtual, DataRow registroAtual)
        {
            return Campo.Replace(modelo, m =>
            {
                string nome = m.Groups[1].Value.Trim();
                object valor;
                int ponto = nome.IndexOf('.');
                if (ponto > 0)
                {
                    string fonte = nome.Substring(0, ponto), coluna = nome.Substring(ponto + 1);
                    DataTable tabela = dicionario.DataSources.FirstOrDefault(f => f.Name == fonte)?.DataTable;
                    if (tabela == null || !tabela.Columns.Contains(coluna)) return m.Value;
                    DataRow registro = fonteAtual?.Name == fonte ? registroAtual : tabela.Rows.Count > 0 ? tabela.Rows[0] : null;
                    valor = registro?[coluna];
                }
                else
                {
                    StiVariable variavel = dicionario.Variables.Find(v => v.Name == nome);
                    if (variavel == null) return m.Value;
                    valor = variavel.ValueObject;
                }
                return m.Groups[2].Success && valor is IFormattable formatavel ? formatavel.ToString(m.Groups[2].Value, null) : Convert.ToString(valor);
            });
        }
    }
}

namespace Stimulsoft.Report.Design
{
    /// <summary>Janela de edição de um banco SQL: nome, apelido e texto de conexão.</summary>
    public class StiSqlDatabaseEditForm : Form
    {
        public TextBox tbName = new TextBox(), tbAlias = new TextBox(), tbConnectionString = new TextBox();

        public StiSqlDatabaseEditForm(StiSqlDatabase database)
        {
            TableLayoutPanel painel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            painel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            painel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            foreach (var (rotulo, caixa) in new[] { ("Nome", tbName), ("Apelido", tbAlias), ("Conexão", tbConnectionString) })
            {
                painel.Controls.Add(new Label { Text = rotulo, AutoSize = true });
                caixa.Dock = DockStyle.Fill;
                painel.Controls.Add(caixa);
            }
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK }, cancelar = new Button { Text = "Cancelar", DialogResult = DialogResult.Cancel };
            painel.Controls.Add(ok);
            painel.Controls.Add(cancelar);
            AcceptButton = ok;
            CancelButton = cancelar;
            Controls.Add(painel);
            Width = 520;
            Height = 200;
        }
    }
}
