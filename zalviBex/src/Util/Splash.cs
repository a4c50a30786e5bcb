using DevExpress.XtraEditors;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using Singletons;

namespace zalviBex.Util
{
    /// <summary>
    /// Classe de Manipulação da Caixa de Diálogo de Splash Screen
    /// </summary>
    public static partial class Splash
    {
        #region Atributos

        /// <summary>
        /// <remarks>Atributo que possui a referência do painel de exibição da caixa de diálogo do Splash Screen.</remarks>
        /// </summary>
        private static Panel pnlMain = null;

        /// <summary>
        /// <remarks>Atributo que possui a referência do Label de informações da caixa de diálogo do Splash Screen.</remarks>
        /// </summary>
        private static LabelControl lblMain = null;

        /// <summary>
        /// <remarks>Atributo que possui a referência do Picture de informações da caixa de diálogo do Splash Screen. </remarks>
        /// </summary>
        private static PictureBox pbxMain = null;

        /// <summary>
        /// <remarks>Atributo que possui a referência do Form que vai receber o Splash.</remarks>
        /// </summary>
        private static frmSplash mainForm = null;

        #endregion

        #region Métodos

        /// <summary>
        /// Método responsável por inicializar os objetos atribuídos a Caixa de Diálogo do Splash Screen
        /// </summary>
        /// <param name="form">form que vai receber os objetos atribuídos do Splash</param>
        public static void Inicializar(Form form)
        {
            pbxMain = new PictureBox();
            pbxMain.BackgroundImage = ImageResources.Splash;
            pbxMain.BackgroundImageLayout = ImageLayout.Center;
            // Dock Fill makes the picture follow the panel's client area once it is added, so the
            // Location and Size below do not decide its final bounds.
            pbxMain.Dock = DockStyle.Fill;
            pbxMain.Location = new Point(119, 18);
            pbxMain.BackColor = Color.White;
            pbxMain.Size = new Size(333, 270);
            pbxMain.Visible = true;
            lblMain = new LabelControl();
            lblMain.Parent = pbxMain;
            lblMain.Font = new Font("Trebuchet MS", 12F);
            lblMain.ForeColor = Color.Black;
            lblMain.Size = new Size(333, 270);
            lblMain.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            lblMain.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
            lblMain.AutoSizeMode = LabelAutoSizeMode.None;
            lblMain.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lblMain.Location = new Point(119, 18);
            lblMain.BackColor = Color.White;
            lblMain.Size = new Size(333, 270);
            lblMain.Visible = true;
            pnlMain = new Panel();
            form.Controls.Add(pnlMain);
            pnlMain.BorderStyle = BorderStyle.Fixed3D;
            // The label is added before the picture so it sits on top in the z-order, in front of
            // the docked picture. Adding it to the panel also moves it out of the picture it was
            // parented to above.
            pnlMain.Controls.Add(lblMain);
            pnlMain.Controls.Add(pbxMain);
            pnlMain.Location = new Point(363, 185);
            pnlMain.BackColor = Color.White;
            pnlMain.Size = new Size(333, 270);
            pnlMain.Visible = false;
        }

        /// <summary>
        /// <remarks>Método responsável por exibir a tela Splash Screen (Painel).</remarks>
        /// </summary>
        public static void ExibirPainel(string texto)
        {
            // An existing splash window is reused only while it is a frmSplash that has not been
            // disposed. Otherwise a new window is created.
            if (mainForm is frmSplash && mainForm != null && !mainForm.IsDisposed)
            {
                mainForm.AlterarTexto(texto);
            }
            else
            {
                frmSplash frmSplash = new frmSplash();
                mainForm = frmSplash;
                // The window is shown first and given its text afterwards.
                frmSplash.Show();
                frmSplash.AlterarTexto(texto);
            }
        }

        /// <summary>
        /// Método responsável por alterar o texto que vai exibido em baixo da tela Splash Screen (Painel).
        /// </summary>
        /// <param name="texto">valor a ser exibido na área de informações do Splash</param>
        public static void AlterarTexto(string texto)
        {
            // This does nothing while no splash form is held.
            if (mainForm != null)
            {
                mainForm.AlterarTexto(texto);
            }
        }

        /// <summary>
        /// <remarks>Método responsável por fechar a tela Splash Screen.</remarks>
        /// </summary>
        public static void FecharPainel()
        {
            // The null check lets this run before Inicializar or after Dispose.
            if (pnlMain != null)
                pnlMain.Visible = false;

            if (mainForm is frmSplash)
                mainForm.Close();
        }

        /// <summary>     
        /// <remarks>Método responsável por fechar a tela Splash Screen.</remarks>     
        /// <param name="form">formulário que está exibindo a interface do Splash</param>    
        /// </summary>
        public static void FecharPainel(this Form form)
        {
            // Inicializar must have run first, or pnlMain is null and this throws
            // NullReferenceException.
            pnlMain.Visible = false;
        }

        /// <summary>
        /// <remarks>Método responsável por liberar os objetos inicializados.</remarks>
        /// </summary>
        public static void Dispose()
        {
            // Calling this twice, or before Inicializar, throws NullReferenceException. The panel
            // is hidden but stays in the form's Controls.
            pnlMain.Visible = false;
            pnlMain = null;
        }

        #endregion
    }
}
