// Stand-in for the non-fiscal receipt printer (the printer of the reports and of the NFC-e
// receipt). There is no printer here: each job is written, with the time, to the file named after
// the configured port (Impressora_<porta>.txt in the program folder), the file a real printer
// would have received.
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace zalviBex.Impressao
{
    /// <summary>
    /// Impressora não fiscal do caixa.
    /// </summary>
    public class ImpressoraNF
    {
        /// <summary>
        /// Arquivo da impressora: Impressora_&lt;porta&gt;.txt na pasta do programa.
        /// </summary>
        public string Arquivo
        {
            get
            {
                string porta = AppInfo.Configuracao == null ? "" : Regex.Replace(AppInfo.Configuracao.PortaImpressora ?? "", "[^A-Za-z0-9]", "");
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Impressora" + (porta == "" ? "" : "_" + porta) + ".txt");
            }
        }

        /// <summary>
        /// Imprime o PDF; false quando o arquivo não existe.
        /// </summary>
        public virtual bool ImprimirPDF(string arquivo)
        {
            if (!File.Exists(arquivo))
                return false;

            Registrar("IMPRIMIR " + arquivo + " (" + new FileInfo(arquivo).Length + " bytes)");
            return true;
        }

        /// <summary>
        /// Corta o papel.
        /// </summary>
        public virtual bool AcionarGuilhotina()
        {
            Registrar("GUILHOTINA");
            return true;
        }

        protected void Registrar(string comando)
        {
            File.AppendAllText(Arquivo, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + comando + Environment.NewLine);
        }
    }

    /// <summary>
    /// Impressora não fiscal ligada pelo ACBr (Bematech).
    /// </summary>
    public class ImpressoraACBrNF : ImpressoraNF
    {
    }

    /// <summary>
    /// Impressora não fiscal dos demais modelos.
    /// </summary>
    public class ImpressoraSAT : ImpressoraNF
    {
    }
}
