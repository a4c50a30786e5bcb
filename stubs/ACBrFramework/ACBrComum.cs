// Stand-in for the shared pieces of the ACBr device framework: the serial device settings of a
// device component and the key event of the auxiliary file. There is no serial port: a device
// keeps its data in a file named after its port (see ArquivoDoDispositivo).
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace ACBrFramework
{
    /// <summary>
    /// Pedido da chave do arquivo auxiliar (ACBrAAC): o programa a informa em Chave.
    /// </summary>
    public class ChaveEventArgs : EventArgs
    {
        public string Chave { get; set; }
    }

    /// <summary>
    /// Configuração de comunicação de um equipamento.
    /// </summary>
    public class ACBrDevice
    {
        public string Porta { get; set; }
        /// <summary>Arquivo de log dos comandos; vazio, não registra.</summary>
        public string ArqLOG { get; set; }
        public int TimeOut { get; set; } = 3;
        public int Baud { get; set; } = 9600;
        public int Data { get; set; } = 8;
        public int DataBits { get { return Data; } set { Data = value; } }

        internal void Log(string comando)
        {
            if (!string.IsNullOrEmpty(ArqLOG))
                File.AppendAllText(ArqLOG, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + comando + Environment.NewLine);
        }

        /// <summary>
        /// O arquivo que faz as vezes do equipamento: a própria porta quando ela tem extensão
        /// (ex.: "ecf.txt", relativa à pasta do programa), senão "&lt;prefixo&gt;_&lt;porta&gt;.txt"
        /// na pasta do programa (ex.: ECF_COM1.txt).
        /// </summary>
        internal static string ArquivoDoDispositivo(string porta, string prefixo)
        {
            porta = (porta ?? "").Trim();
            string nome = Path.HasExtension(porta) ? porta : prefixo + (porta == "" ? "" : "_" + Regex.Replace(porta, "[^A-Za-z0-9]", "")) + ".txt";
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, nome);
        }
    }
}
