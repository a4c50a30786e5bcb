using System;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using NHibernate;
using zalviBex.DAO;
using zalviBex.Enums;
using zalviBex.Modelos;

namespace zalviBex
{
    /// <summary>
    /// Designer part of frmParametros: the controls its code reads and binds, laid out on two
    /// tabs (equipment; NFC-e and SAT), the configuration bindings and the event wiring.
    /// </summary>
    public partial class frmParametros
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.configurationBinding = new BindingSource(this.components);
            this.tabControl = new XtraTabControl();
            this.tabEquipamentos = new XtraTabPage();
            this.tabNFCe = new XtraTabPage();
            this.groupPrinter = new GroupControl();
            this.lblModeloImpressora = new Label();
            this.cmbModeloImpressora = new ComboBoxEdit();
            this.portLabel = new Label();
            this.comboBoxPort = new ComboBoxEdit();
            this.lblVelocidadeImpressora = new Label();
            this.cmbVelocidadeImpressora = new ComboBoxEdit();
            this.timeoutLabel = new Label();
            this.txtTimeoutImpressora = new TextEdit();
            this.btnPortas = new SimpleButton();
            this.btnTestar = new SimpleButton();
            this.printerLabel = new Label();
            this.printerCombo = new ComboBoxEdit();
            this.chkVisualizarAntesImpressao = new CheckEdit();
            this.groupScale = new GroupControl();
            this.scaleModelLabel = new Label();
            this.scaleModelCombo = new ComboBoxEdit();
            this.scalePortLabel = new Label();
            this.scalePortCombo = new ComboBoxEdit();
            this.lblVelocidadeBalanca = new Label();
            this.txtVelocidadeBalanca = new TextEdit();
            this.chkCapturaAutomaticaBalanca = new CheckEdit();
            this.fiscalModeLabel = new Label();
            this.fiscalModeCombo = new ComboBoxEdit();
            this.grpNFCe = new GroupControl();
            this.lblCertificado = new Label();
            this.certificatePathEdit = new ButtonEdit();
            this.lblAmbienteNFCe = new Label();
            this.cmbAmbienteNFCe = new ComboBoxEdit();
            this.lblWebServices = new Label();
            this.txtWebServices = new TextEdit();
            this.chkSAT = new CheckEdit();
            this.cmbModeloDF = new ComboBoxEdit();
            this.fiscalLabel1 = new Label();
            this.fiscalLabel2 = new Label();
            this.saveButton = new SimpleButton();
            this.cancelButton = new SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.configurationBinding)).BeginInit();
            this.SuspendLayout();

            this.configurationBinding.DataSource = typeof(Configuracao);

            // Equipment tab: fiscal printer (model, port, speed, timeout) and scale.
            this.groupPrinter.Text = "Impressora fiscal (ECF)";
            this.groupPrinter.SetBounds(8, 40, 470, 150);
            Posicionar(this.groupPrinter, this.lblModeloImpressora, "Modelo:", this.cmbModeloImpressora, 22);
            this.cmbModeloImpressora.Items.AddRange(Enum.GetValues(typeof(ModeloImpressoraEnum)).Cast<object>().ToArray());
            this.cmbModeloImpressora.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbModeloImpressora.DataBindings.Add("Text", this.configurationBinding, "ModeloImpressora", true, DataSourceUpdateMode.OnPropertyChanged);
            Posicionar(this.groupPrinter, this.portLabel, "Porta:", this.comboBoxPort, 50);
            this.comboBoxPort.DataBindings.Add("Text", this.configurationBinding, "PortaImpressora", true, DataSourceUpdateMode.OnPropertyChanged);
            Posicionar(this.groupPrinter, this.lblVelocidadeImpressora, "Velocidade:", this.cmbVelocidadeImpressora, 78);
            this.cmbVelocidadeImpressora.Items.AddRange(new object[] { "2400", "4800", "9600", "19200", "38400", "57600", "115200" });
            this.cmbVelocidadeImpressora.DataBindings.Add("Text", this.configurationBinding, "VelocidadeImpressora", true, DataSourceUpdateMode.OnPropertyChanged);
            Posicionar(this.groupPrinter, this.timeoutLabel, "Timeout (s):", this.txtTimeoutImpressora, 106);
            this.txtTimeoutImpressora.DataBindings.Add("Text", this.configurationBinding, "TimeoutImpressora", true, DataSourceUpdateMode.OnPropertyChanged);
            this.btnPortas.Text = "Portas";
            this.btnPortas.SetBounds(340, 48, 110, 24);
            this.btnPortas.Click += new EventHandler(this.btnPortas_Click);
            this.btnTestar.Text = "Testar comunicação";
            this.btnTestar.SetBounds(340, 104, 110, 24);
            this.btnTestar.Click += new EventHandler(this.btnTestar_Click);
            this.groupPrinter.Controls.Add(this.btnPortas);
            this.groupPrinter.Controls.Add(this.btnTestar);

            this.tabEquipamentos.Controls.Add(this.fiscalModeLabel);
            this.tabEquipamentos.Controls.Add(this.fiscalModeCombo);
            this.fiscalModeLabel.Text = "Modo fiscal:";
            this.fiscalModeLabel.SetBounds(12, 12, 100, 20);
            this.fiscalModeCombo.SetBounds(120, 9, 200, 21);
            this.fiscalModeCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.fiscalModeCombo.Items.AddRange(Enum.GetValues(typeof(ModoTrabalhoFiscalEnum)).Cast<object>().ToArray());
            this.fiscalModeCombo.DataBindings.Add("Text", this.configurationBinding, "ModoTrabalhoFiscal", true, DataSourceUpdateMode.OnPropertyChanged);
            this.fiscalModeCombo.SelectionChangeCommitted += new EventHandler(this.FiscalModeChanged);
            this.tabEquipamentos.Controls.Add(this.groupPrinter);

            this.groupScale.Text = "Balança e impressão";
            this.groupScale.SetBounds(8, 196, 470, 140);
            Posicionar(this.groupScale, this.scaleModelLabel, "Balança:", this.scaleModelCombo, 22);
            this.scaleModelCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.scaleModelCombo.Items.AddRange(Enum.GetValues(typeof(ModeloBalancaEnum)).Cast<object>().ToArray());
            this.scaleModelCombo.DataBindings.Add("Text", this.configurationBinding, "ModeloBalanca", true, DataSourceUpdateMode.OnPropertyChanged);
            Posicionar(this.groupScale, this.scalePortLabel, "Porta:", this.scalePortCombo, 50);
            this.scalePortCombo.DataBindings.Add("Text", this.configurationBinding, "PortaBalanca", true, DataSourceUpdateMode.OnPropertyChanged);
            Posicionar(this.groupScale, this.lblVelocidadeBalanca, "Velocidade:", this.txtVelocidadeBalanca, 78);
            this.txtVelocidadeBalanca.DataBindings.Add("Text", this.configurationBinding, "VelocidadeBalanca", true, DataSourceUpdateMode.OnPropertyChanged);
            this.chkCapturaAutomaticaBalanca.Text = "Captura automática do peso";
            this.chkCapturaAutomaticaBalanca.SetBounds(12, 106, 220, 20);
            this.chkCapturaAutomaticaBalanca.DataBindings.Add("Checked", this.configurationBinding, "CapturaAutomaticaBalanca", true, DataSourceUpdateMode.OnPropertyChanged);
            this.chkVisualizarAntesImpressao.Text = "Visualizar antes de imprimir";
            this.chkVisualizarAntesImpressao.SetBounds(240, 106, 220, 20);
            this.chkVisualizarAntesImpressao.DataBindings.Add("Checked", this.configurationBinding, "VisualizarAntesImpressao", true, DataSourceUpdateMode.OnPropertyChanged);
            this.groupScale.Controls.Add(this.chkCapturaAutomaticaBalanca);
            this.groupScale.Controls.Add(this.chkVisualizarAntesImpressao);
            this.tabEquipamentos.Controls.Add(this.groupScale);
            this.tabEquipamentos.Text = "Equipamentos";

            // NFC-e and SAT tab: certificate, environment, web services and the SAT XML model.
            this.grpNFCe.Text = "NFC-e";
            this.grpNFCe.SetBounds(8, 8, 470, 150);
            Posicionar(this.grpNFCe, this.lblCertificado, "Certificado:", this.certificatePathEdit, 22);
            this.certificatePathEdit.DataBindings.Add("Text", this.configurationBinding, "NFE_CertificadoDigital", true, DataSourceUpdateMode.OnPropertyChanged);
            this.certificatePathEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.SelectCertificate);
            Posicionar(this.grpNFCe, this.lblAmbienteNFCe, "Ambiente:", this.cmbAmbienteNFCe, 50);
            this.cmbAmbienteNFCe.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbAmbienteNFCe.Items.AddRange(Enum.GetValues(typeof(AmbienteNFCeEnum)).Cast<object>().ToArray());
            this.cmbAmbienteNFCe.DataBindings.Add("Text", this.configurationBinding, "AmbienteNFCe", true, DataSourceUpdateMode.OnPropertyChanged);
            Posicionar(this.grpNFCe, this.lblWebServices, "Web services:", this.txtWebServices, 78);
            this.txtWebServices.DataBindings.Add("Text", this.configurationBinding, "NFE_WebServices", true, DataSourceUpdateMode.OnPropertyChanged);
            Posicionar(this.grpNFCe, this.printerLabel, "Impressora:", this.printerCombo, 106);
            this.printerCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.printerCombo.Items.AddRange(Enum.GetValues(typeof(TipoImpressoraEnum)).Cast<object>().ToArray());
            this.printerCombo.DataBindings.Add("Text", this.configurationBinding, "TipoImpressora", true, DataSourceUpdateMode.OnPropertyChanged);
            this.tabNFCe.Controls.Add(this.grpNFCe);
            this.chkSAT.Text = "SAT / NF:";
            this.chkSAT.SetBounds(16, 170, 100, 20);
            this.chkSAT.CheckedChanged += new EventHandler(this.chkSAT_CheckedChanged);
            this.cmbModeloDF.SetBounds(120, 168, 200, 21);
            this.cmbModeloDF.Enabled = false;
            this.cmbModeloDF.Items.AddRange(new object[] { "NF-e", "NFC-e" });
            this.fiscalLabel1.Text = "Licença ACBr (?)";
            this.fiscalLabel1.SetBounds(16, 204, 150, 20);
            this.fiscalLabel1.Cursor = Cursors.Hand;
            this.fiscalLabel1.Click += new EventHandler(this.ShowValidationWarning);
            this.fiscalLabel2.Text = "Licença MFe (?)";
            this.fiscalLabel2.SetBounds(170, 204, 150, 20);
            this.fiscalLabel2.Cursor = Cursors.Hand;
            this.fiscalLabel2.Click += new EventHandler(this.ShowHelpMessage);
            this.tabNFCe.Controls.Add(this.chkSAT);
            this.tabNFCe.Controls.Add(this.cmbModeloDF);
            this.tabNFCe.Controls.Add(this.fiscalLabel1);
            this.tabNFCe.Controls.Add(this.fiscalLabel2);
            this.tabNFCe.Text = "NFC-e / SAT";

            this.tabControl.TabPages.Add(this.tabEquipamentos);
            this.tabControl.TabPages.Add(this.tabNFCe);
            this.tabControl.SetBounds(8, 8, 494, 372);

            this.btnPAFECF = new SimpleButton();
            this.btnPAFECF.Text = "PAF-ECF e AAC...";
            this.btnPAFECF.SetBounds(8, 388, 120, 28);
            this.btnPAFECF.Click += (s, e) => new frmNovoParametro().ShowDialog();
            this.Controls.Add(this.btnPAFECF);
            this.saveButton.Text = "Salvar";
            this.saveButton.SetBounds(322, 388, 88, 28);
            this.saveButton.Click += new EventHandler(this.SalvarConfiguracao);
            this.cancelButton.Text = "Cancelar";
            this.cancelButton.SetBounds(414, 388, 88, 28);
            this.cancelButton.Click += new EventHandler(this.OnCancelClick);

            this.ClientSize = new System.Drawing.Size(510, 424);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmParametros";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Parâmetros";
            this.Load += new EventHandler(this.LoadConfiguration);
            this.Load += new EventHandler(this.HandleFormLoad);
            this.Shown += new EventHandler(this.HandleFormShown);
            ((System.ComponentModel.ISupportInitialize)(this.configurationBinding)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// A caption at the left of a group row and its editor beside it.
        /// </summary>
        private static void Posicionar(Control grupo, Label rotulo, string texto, Control editor, int y)
        {
            rotulo.Text = texto;
            rotulo.SetBounds(12, y + 3, 100, 20);
            editor.SetBounds(120, y, 210, 21);
            grupo.Controls.Add(rotulo);
            grupo.Controls.Add(editor);
        }

        /// <summary>
        /// The fiscal printer settings apply to PAF-ECF and the certificate to NFC-e.
        /// </summary>
        private void ModoTrabalhoFiscalAlterado()
        {
            groupPrinter.Enabled = fiscalWorkMode == ModoTrabalhoFiscalEnum.PAFECF;
            grpNFCe.Enabled = fiscalWorkMode == ModoTrabalhoFiscalEnum.NFCE;
        }

        private void FiscalModeChanged(object sender, EventArgs e)
        {
            fiscalWorkMode = (ModoTrabalhoFiscalEnum)fiscalModeCombo.SelectedItem;
            ModoTrabalhoFiscalAlterado();
        }

        /// <summary>
        /// Fills the printer and scale port lists with the machine's serial ports.
        /// </summary>
        private void CarregarPortas()
        {
            string[] portas = SerialPort.GetPortNames();
            comboBoxPort.Items.Clear();
            comboBoxPort.Items.AddRange(portas);
            scalePortCombo.Items.Clear();
            scalePortCombo.Items.AddRange(portas);
        }

        /// <summary>
        /// Saves the bound configuration and the SAT XML, and makes it the running one.
        /// </summary>
        private void SalvarConfiguracao(object sender, EventArgs e)
        {
            try
            {
                configurationBinding.EndEdit();
                Configuracao configuracao = (Configuracao)configurationBinding.Current;
                using (ISession sessao = AppInfo.ConexaoLocal.Factory.OpenSession(true))
                    NHibernateDAOManager.GetInstancia().DAO<Configuracao>(AppInfo.ConexaoLocal).Salvar(sessao, configuracao);
                AppInfo.Configuracao = configuracao;
                SaveXmlConfiguration();
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao salvar os parâmetros: " + ex.Message, "Parâmetros", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
