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
            this.generalTab = new XtraTabPage();
            this.securityTab = new XtraTabPage();
            this.groupPrinter = new GroupControl();
            this.baudRateLabel = new Label();
            this.baudRateCombo = new ComboBoxEdit();
            this.portLabel = new Label();
            this.comboBoxPort = new ComboBoxEdit();
            this.logLevelLabel = new Label();
            this.comboBoxBaudRate = new ComboBoxEdit();
            this.timeoutLabel = new Label();
            this.serialNumberEdit = new TextEdit();
            this.refreshButton = new SimpleButton();
            this.testButton = new SimpleButton();
            this.printerLabel = new Label();
            this.printerCombo = new ComboBoxEdit();
            this.printEnabledCheck = new CheckEdit();
            this.groupScale = new GroupControl();
            this.scaleModelLabel = new Label();
            this.scaleModelCombo = new ComboBoxEdit();
            this.scalePortLabel = new Label();
            this.scalePortCombo = new ComboBoxEdit();
            this.scaleLabel = new Label();
            this.scaleEdit = new TextEdit();
            this.autoPrintCheck = new CheckEdit();
            this.fiscalModeLabel = new Label();
            this.fiscalModeCombo = new ComboBoxEdit();
            this.groupCertificate = new GroupControl();
            this.pathLabel = new Label();
            this.certificatePathEdit = new ButtonEdit();
            this.certificateLabel = new Label();
            this.certificateCombo = new ComboBoxEdit();
            this.hostLabel = new Label();
            this.hostEdit = new TextEdit();
            this.checkBoxEnabled = new CheckEdit();
            this.comboBoxSelection = new ComboBoxEdit();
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
            Posicionar(this.groupPrinter, this.baudRateLabel, "Modelo:", this.baudRateCombo, 22);
            this.baudRateCombo.Items.AddRange(Enum.GetValues(typeof(ModeloImpressoraEnum)).Cast<object>().ToArray());
            this.baudRateCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.baudRateCombo.DataBindings.Add("Text", this.configurationBinding, "ModeloImpressora", true, DataSourceUpdateMode.OnPropertyChanged);
            Posicionar(this.groupPrinter, this.portLabel, "Porta:", this.comboBoxPort, 50);
            this.comboBoxPort.DataBindings.Add("Text", this.configurationBinding, "PortaImpressora", true, DataSourceUpdateMode.OnPropertyChanged);
            Posicionar(this.groupPrinter, this.logLevelLabel, "Velocidade:", this.comboBoxBaudRate, 78);
            this.comboBoxBaudRate.Items.AddRange(new object[] { "2400", "4800", "9600", "19200", "38400", "57600", "115200" });
            this.comboBoxBaudRate.DataBindings.Add("Text", this.configurationBinding, "VelocidadeImpressora", true, DataSourceUpdateMode.OnPropertyChanged);
            Posicionar(this.groupPrinter, this.timeoutLabel, "Timeout (s):", this.serialNumberEdit, 106);
            this.serialNumberEdit.DataBindings.Add("Text", this.configurationBinding, "TimeoutImpressora", true, DataSourceUpdateMode.OnPropertyChanged);
            this.refreshButton.Text = "Portas";
            this.refreshButton.SetBounds(340, 48, 110, 24);
            this.refreshButton.Click += new EventHandler(this.OnConfirmClick);
            this.testButton.Text = "Testar comunicação";
            this.testButton.SetBounds(340, 104, 110, 24);
            this.testButton.Click += new EventHandler(this.OnSaveClick);
            this.groupPrinter.Controls.Add(this.refreshButton);
            this.groupPrinter.Controls.Add(this.testButton);

            this.generalTab.Controls.Add(this.fiscalModeLabel);
            this.generalTab.Controls.Add(this.fiscalModeCombo);
            this.fiscalModeLabel.Text = "Modo fiscal:";
            this.fiscalModeLabel.SetBounds(12, 12, 100, 20);
            this.fiscalModeCombo.SetBounds(120, 9, 200, 21);
            this.fiscalModeCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.fiscalModeCombo.Items.AddRange(Enum.GetValues(typeof(ModoTrabalhoFiscalEnum)).Cast<object>().ToArray());
            this.fiscalModeCombo.DataBindings.Add("Text", this.configurationBinding, "ModoTrabalhoFiscal", true, DataSourceUpdateMode.OnPropertyChanged);
            this.fiscalModeCombo.SelectionChangeCommitted += new EventHandler(this.FiscalModeChanged);
            this.generalTab.Controls.Add(this.groupPrinter);

            this.groupScale.Text = "Balança e impressão";
            this.groupScale.SetBounds(8, 196, 470, 140);
            Posicionar(this.groupScale, this.scaleModelLabel, "Balança:", this.scaleModelCombo, 22);
            this.scaleModelCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.scaleModelCombo.Items.AddRange(Enum.GetValues(typeof(ModeloBalancaEnum)).Cast<object>().ToArray());
            this.scaleModelCombo.DataBindings.Add("Text", this.configurationBinding, "ModeloBalanca", true, DataSourceUpdateMode.OnPropertyChanged);
            Posicionar(this.groupScale, this.scalePortLabel, "Porta:", this.scalePortCombo, 50);
            this.scalePortCombo.DataBindings.Add("Text", this.configurationBinding, "PortaBalanca", true, DataSourceUpdateMode.OnPropertyChanged);
            Posicionar(this.groupScale, this.scaleLabel, "Velocidade:", this.scaleEdit, 78);
            this.scaleEdit.DataBindings.Add("Text", this.configurationBinding, "VelocidadeBalanca", true, DataSourceUpdateMode.OnPropertyChanged);
            this.autoPrintCheck.Text = "Captura automática do peso";
            this.autoPrintCheck.SetBounds(12, 106, 220, 20);
            this.autoPrintCheck.DataBindings.Add("Checked", this.configurationBinding, "CapturaAutomaticaBalanca", true, DataSourceUpdateMode.OnPropertyChanged);
            this.printEnabledCheck.Text = "Visualizar antes de imprimir";
            this.printEnabledCheck.SetBounds(240, 106, 220, 20);
            this.printEnabledCheck.DataBindings.Add("Checked", this.configurationBinding, "VisualizarAntesImpressao", true, DataSourceUpdateMode.OnPropertyChanged);
            this.groupScale.Controls.Add(this.autoPrintCheck);
            this.groupScale.Controls.Add(this.printEnabledCheck);
            this.generalTab.Controls.Add(this.groupScale);
            this.generalTab.Text = "Equipamentos";

            // NFC-e and SAT tab: certificate, environment, web services and the SAT XML model.
            this.groupCertificate.Text = "NFC-e";
            this.groupCertificate.SetBounds(8, 8, 470, 150);
            Posicionar(this.groupCertificate, this.pathLabel, "Certificado:", this.certificatePathEdit, 22);
            this.certificatePathEdit.DataBindings.Add("Text", this.configurationBinding, "NFE_CertificadoDigital", true, DataSourceUpdateMode.OnPropertyChanged);
            this.certificatePathEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.SelectCertificate);
            Posicionar(this.groupCertificate, this.certificateLabel, "Ambiente:", this.certificateCombo, 50);
            this.certificateCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.certificateCombo.Items.AddRange(Enum.GetValues(typeof(AmbienteNFCeEnum)).Cast<object>().ToArray());
            this.certificateCombo.DataBindings.Add("Text", this.configurationBinding, "AmbienteNFCe", true, DataSourceUpdateMode.OnPropertyChanged);
            Posicionar(this.groupCertificate, this.hostLabel, "Web services:", this.hostEdit, 78);
            this.hostEdit.DataBindings.Add("Text", this.configurationBinding, "NFE_WebServices", true, DataSourceUpdateMode.OnPropertyChanged);
            Posicionar(this.groupCertificate, this.printerLabel, "Impressora:", this.printerCombo, 106);
            this.printerCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.printerCombo.Items.AddRange(Enum.GetValues(typeof(TipoImpressoraEnum)).Cast<object>().ToArray());
            this.printerCombo.DataBindings.Add("Text", this.configurationBinding, "TipoImpressora", true, DataSourceUpdateMode.OnPropertyChanged);
            this.securityTab.Controls.Add(this.groupCertificate);
            this.checkBoxEnabled.Text = "SAT / NF:";
            this.checkBoxEnabled.SetBounds(16, 170, 100, 20);
            this.checkBoxEnabled.CheckedChanged += new EventHandler(this.OnCheckBoxChanged);
            this.comboBoxSelection.SetBounds(120, 168, 200, 21);
            this.comboBoxSelection.Enabled = false;
            this.comboBoxSelection.Items.AddRange(new object[] { "NF-e", "NFC-e" });
            this.fiscalLabel1.Text = "Licença ACBr (?)";
            this.fiscalLabel1.SetBounds(16, 204, 150, 20);
            this.fiscalLabel1.Cursor = Cursors.Hand;
            this.fiscalLabel1.Click += new EventHandler(this.ShowValidationWarning);
            this.fiscalLabel2.Text = "Licença MFe (?)";
            this.fiscalLabel2.SetBounds(170, 204, 150, 20);
            this.fiscalLabel2.Cursor = Cursors.Hand;
            this.fiscalLabel2.Click += new EventHandler(this.ShowHelpMessage);
            this.securityTab.Controls.Add(this.checkBoxEnabled);
            this.securityTab.Controls.Add(this.comboBoxSelection);
            this.securityTab.Controls.Add(this.fiscalLabel1);
            this.securityTab.Controls.Add(this.fiscalLabel2);
            this.securityTab.Text = "NFC-e / SAT";

            this.tabControl.TabPages.Add(this.generalTab);
            this.tabControl.TabPages.Add(this.securityTab);
            this.tabControl.SetBounds(8, 8, 494, 372);

            this.resetButton = new SimpleButton();
            this.resetButton.Text = "PAF-ECF e AAC...";
            this.resetButton.SetBounds(8, 388, 120, 28);
            this.resetButton.Click += (s, e) => new frmNovoParametro().ShowDialog();
            this.Controls.Add(this.resetButton);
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
            groupCertificate.Enabled = fiscalWorkMode == ModoTrabalhoFiscalEnum.NFCE;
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
