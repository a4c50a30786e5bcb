using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using kEscritorio.Util;

namespace zalviBex
{
    /// <summary>
    /// Janela base das telas de configuração do PDV.
    /// </summary>
    public class JanelaPDV : XtraForm
    {
    }

    /// <summary>
    /// Aviso "aguarde" mostrado enquanto uma operação demorada roda na própria tela.
    /// </summary>
    public static class HelperMensagem
    {
        private static Form aviso;

        public static void ExibirMensagemAguarde(string texto)
        {
            EscondeMensagemAguarde();
            aviso = new Form { FormBorderStyle = FormBorderStyle.FixedSingle, ControlBox = false, ShowInTaskbar = false, TopMost = true,
                StartPosition = FormStartPosition.CenterScreen, ClientSize = new Size(300, 60), Text = Mensagem.TituloPadrao };
            aviso.Controls.Add(new Label { Text = texto, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            aviso.Show();
            aviso.Refresh();
        }

        public static void EscondeMensagemAguarde()
        {
            if (aviso != null)
            {
                aviso.Close();
                aviso = null;
            }
        }
    }

    /// <summary>
    /// Chaves do mapa de versões da NF-e (arquivo INI).
    /// </summary>
    public static class NFeMap
    {
        public static void Inserir(Util.ArquivoINI arquivo, string secao, string chave, string valor)
        {
            arquivo.Gravar(secao, chave, valor);
        }
    }

    public static partial class Constantes
    {
        /// <summary>
        /// Pasta PAF20 do programa (criada se faltar), com a barra no fim para receber o nome do
        /// arquivo.
        /// </summary>
        public static string CaminhoPAF20
        {
            get
            {
                string pasta = Path.Combine(UtilitarioAux.CaminhoAplicacao(), "PAF20");
                Directory.CreateDirectory(pasta);
                return pasta + Path.DirectorySeparatorChar;
            }
        }
    }
}

namespace Cybevia.PDV.Controller
{
    /// <summary>
    /// Mensagens e aviso de carregamento das telas do PDV.
    /// </summary>
    public static class LimparCache
    {
        public static DialogResult MostrarMensagem(string texto)
        {
            return MessageBox.Show(texto, zalviBex.Mensagem.TituloPadrao);
        }

        public static DialogResult MostrarMensagem(string texto, string titulo, MessageBoxButtons botoes, MessageBoxIcon icone)
        {
            return MessageBox.Show(texto, titulo, botoes, icone);
        }

        public static void OcultarTelaCarregando()
        {
            zalviBex.HelperMensagem.EscondeMensagemAguarde();
        }
    }
}
