using System.Drawing;
using System.Windows.Forms;
using Singletons;
using zalviBex.Util;

namespace zalviBex
{
    /// <summary>
    /// Janela de abertura, mostrada por Splash.ExibirPainel enquanto o PDV abre o banco e
    /// sincroniza, com o passo atual escrito embaixo.
    /// </summary>
    public class frmSplash : Form
    {
        private readonly PictureBox pbxImagem = new PictureBox();
        private readonly Label lblTexto = new Label();

        public frmSplash()
        {
            pbxImagem.Dock = DockStyle.Fill;
            pbxImagem.BackgroundImage = ImageResources.Splash;
            pbxImagem.BackgroundImageLayout = ImageLayout.Center;
            lblTexto.Dock = DockStyle.Bottom;
            lblTexto.Height = 40;
            lblTexto.Font = new Font("Trebuchet MS", 12F);
            lblTexto.TextAlign = ContentAlignment.MiddleCenter;
            Controls.Add(pbxImagem);
            Controls.Add(lblTexto);
            BackColor = Color.White;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(333, 270);
            Text = "zalviBex";
        }

        public void AlterarTexto(string texto)
        {
            lblTexto.Text = texto;
            Refresh();
            Application.DoEvents();
        }
    }

    /// <summary>
    /// Passo atual da abertura, escrito na janela de abertura.
    /// </summary>
    public static class Splasher
    {
        private static string status = "";

        public static string Status
        {
            get { return status; }
            set
            {
                status = value;
                Splash.AlterarTexto(value);
            }
        }
    }
}
