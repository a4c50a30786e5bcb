using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ACBrFramework.ECF;
using Cybevia.PDV.Controller;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using zalviBex.DAO;
using zalviBex.Enums;
using zalviBex.Modelos;

namespace zalviBex
{
    /// <summary>
    /// Designer part of frmNovoParametro: the controls its code reads and binds, one tab per
    /// section (general, terminal, PAF-ECF parameters, authorised ECFs, fiscal printer), the
    /// configuration bindings and the event wiring; plus the members the other parts call.
    /// </summary>
    public partial class frmNovoParametro
    {
        private NHibernateDAO<Configuracao> pAFParametrosDAO = NHibernateDAOManager.GetInstancia().DAO<Configuracao>(AppInfo.ConexaoLocal);

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ConfigBindingSource = new BindingSource(this.components);
            this.ConfigBindingSource.DataSource = typeof(Configuracao);
            this.mainTabControl = new XtraTabControl();
            this.generalTabPage = NovaAba("Geral");
            this.tabTerminal = NovaAba("Terminal");
            this.tabParametrosPAF = NovaAba("Parâmetros PAF-ECF");
            this.tabECFs = NovaAba("ECFs autorizados");
            this.tabImpressora = NovaAba("Impressora fiscal");
            this.SuspendLayout();

            // Geral: the parameter type, its value and the section to configure.
            this.comboTipoParametro = Combo(generalTabPage, this.lblTipo = new Label(), "Tipo:", 16, "NF-e 3.0", "NF-e 3.0 com serviço de abertura do caixa", "NF-e 3.0 com exportação");
            this.comboTipoParametro.SelectedIndexChanged += new EventHandler(this.CheckServiceStatus);
            this.valueGroup = new GroupControl { Text = "Mostrar" };
            this.valueGroup.SetBounds(8, 46, 520, 60);
            this.editValor = Texto(valueGroup, this.valueLabel = new Label(), "Valor:", 24, null);
            this.generalTabPage.Controls.Add(this.valueGroup);
            this.cmbSecao = Combo(generalTabPage, this.lblSecao = new Label(), "Seção:", 120, "Geral", "Terminal", "ECFs autorizados", "Parâmetros PAF-ECF");
            this.cmbSecao.SelectedIndexChanged += new EventHandler(this.OnParameterTypeChanged);

            // Terminal: name of the register and NFC-e data of the configuration.
            this.grpTerminal = new GroupControl { Text = "Terminal" };
            this.grpTerminal.SetBounds(8, 8, 520, 150);
            this.txtTerminal = Texto(grpTerminal, this.lblTerminal = new Label(), "Terminal:", 24, "Terminal");
            this.txtSerieNFCe = Texto(grpTerminal, this.lblSerieNFCe = new Label(), "Série NFC-e:", 52, "SerieNFCe");
            this.cmbAmbienteNFCe = Combo(grpTerminal, this.lblAmbienteNFCe = new Label(), "Ambiente NFC-e:", 80, Enum.GetValues(typeof(AmbienteNFCeEnum)).Cast<object>().ToArray());
            this.cmbAmbienteNFCe.DataBindings.Add("Text", this.ConfigBindingSource, "AmbienteNFCe", true, DataSourceUpdateMode.OnPropertyChanged);
            this.edtCertificado = new ButtonEdit();
            Posicionar(grpTerminal, this.lblCertificado = new Label(), "Certificado:", this.edtCertificado, 108);
            this.edtCertificado.DataBindings.Add("Text", this.ConfigBindingSource, "NFE_CertificadoDigital", true, DataSourceUpdateMode.OnPropertyChanged);
            this.tabTerminal.Controls.Add(this.grpTerminal);

            // Parâmetros PAF-ECF: identification and the 17 flags of the AAC file.
            this.txtNomePAF = Texto(tabParametrosPAF, this.optionsNameLabel = new Label(), "Nome do PAF:", 8, null);
            this.txtNumeroLaudo = Texto(tabParametrosPAF, this.optionsCodeLabel = new Label(), "Nº do laudo:", 34, null);
            this.txtVersaoER = Texto(tabParametrosPAF, this.optionsDescriptionLabel = new Label(), "Versão ER:", 60, null);
            string[] flags = { "DAV não fiscal", "DAV impresso no ECF", "Pré-venda", "Cadastro de placa e bomba", "Bar/similar com ECF comum",
                "Acumula volume diário", "Impede venda de valor zero", "Armazena encerrantes", "DAV-OS", "Usa impressora não fiscal",
                "DAV discrimina fórmula", "DAV conforme anexo II", "Bar/similar com ECF restaurante", "Índice técnico de produção",
                "Integrado com bombas", "Bar/similar com balança", "Lançamento de mesa" };
            CheckEdit[] caixas = new CheckEdit[flags.Length];
            for (int i = 0; i < flags.Length; i++)
            {
                caixas[i] = new CheckEdit { Text = flags[i] };
                caixas[i].SetBounds(12 + (i % 2) * 260, 92 + (i / 2) * 24, 250, 20);
                this.tabParametrosPAF.Controls.Add(caixas[i]);
            }
            this.chkRealizaDAVNaoFiscal = caixas[0];
            this.chkRealizaDAVECF = caixas[1];
            this.chkRealizaPreVenda = caixas[2];
            this.chkCadastroPlacaBomba = caixas[3];
            this.chkBarSimiliarECFComum = caixas[4];
            this.chkAcumulaVolumeDiario = caixas[5];
            this.chkImpedeVendaVlrZero = caixas[6];
            this.chkArmazenaEncerranteIniFinal = caixas[7];
            this.chkRealizaDAVOS = caixas[8];
            this.chkUsaImpressoraNaoFiscal = caixas[9];
            this.chkDAVDiscrFormula = caixas[10];
            this.chkDAVConfAnexoII = caixas[11];
            this.chkBarSimiliarECFRestaurante = caixas[12];
            this.chkIndiceTecnicoProd = caixas[13];
            this.chkIntegradoComBombas = caixas[14];
            this.chkBarSimiliarBalanca = caixas[15];
            this.chkRealizaLancamentoMesa = caixas[16];

            // ECFs autorizados: detect a printer (model, port, speed) and list the AAC's ECFs;
            // Delete on the list removes the focused one.
            this.cmbModeloECF = Combo(tabECFs, this.lblModeloECF = new Label(), "Modelo:", 8, Enum.GetNames(typeof(ModeloECF)));
            this.cmbPortaECF = Combo(tabECFs, this.lblPortaECF = new Label(), "Porta:", 34, "COM1", "COM2", "COM3", "COM4");
            this.cmbVelocidadeECF = Combo(tabECFs, this.lblVelocidadeECF = new Label(), "Velocidade:", 60, "9600", "19200", "38400", "115200");
            this.btnProcurarECF = new SimpleButton { Text = "Procurar ECF" };
            this.btnProcurarECF.SetBounds(400, 58, 120, 24);
            this.btnProcurarECF.Click += new EventHandler(this.ProcurarECF);
            this.tabECFs.Controls.Add(this.btnProcurarECF);
            this.grdECFs = new GridControl();
            this.gvECFs = new GridView();
            this.colNumeroSerie = new GridColumn { Caption = "Número de série", FieldName = "NumeroSerie", VisibleIndex = 0, Width = 250 };
            this.colValorGT = new GridColumn { Caption = "Grande total", FieldName = "ValorGT", VisibleIndex = 1, Width = 200 };
            ((System.ComponentModel.ISupportInitialize)(this.grdECFs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvECFs)).BeginInit();
            this.gvECFs.Columns.AddRange(new[] { this.colNumeroSerie, this.colValorGT });
            this.gvECFs.OptionsBehavior.Editable = false;
            this.gvECFs.GridControl = this.grdECFs;
            this.gvECFs.KeyDown += new KeyEventHandler(this.gvECFs_KeyDown);
            this.grdECFs.SetBounds(8, 92, 520, 190);
            this.tabECFs.Controls.Add(this.grdECFs);
            ((System.ComponentModel.ISupportInitialize)(this.gvECFs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdECFs)).EndInit();

            // Impressora fiscal: the printer of the configuration, tested by the button.
            this.grpImpressora = new GroupControl { Text = "Impressora fiscal (ECF)" };
            this.grpImpressora.SetBounds(8, 8, 520, 150);
            this.cmbModelo = Combo(grpImpressora, this.lblModeloImpressora = new Label(), "Modelo:", 24, Enum.GetValues(typeof(ModeloImpressoraEnum)).Cast<object>().ToArray());
            this.cmbModelo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbModelo.DataBindings.Add("Text", this.ConfigBindingSource, "ModeloImpressora", true, DataSourceUpdateMode.OnPropertyChanged);
            this.cmbPorta = Combo(grpImpressora, this.lblPortaImpressora = new Label(), "Porta:", 52, "COM1", "COM2", "COM3", "COM4");
            this.cmbPorta.DataBindings.Add("Text", this.ConfigBindingSource, "PortaImpressora", true, DataSourceUpdateMode.OnPropertyChanged);
            this.cmbVelocidade = Combo(grpImpressora, this.lblVelocidadeImpressora = new Label(), "Velocidade:", 80, "9600", "19200", "38400", "115200");
            this.cmbVelocidade.DataBindings.Add("Text", this.ConfigBindingSource, "VelocidadeImpressora", true, DataSourceUpdateMode.OnPropertyChanged);
            this.btnTestarImpressora = new SimpleButton { Text = "Testar impressora" };
            this.btnTestarImpressora.SetBounds(120, 110, 150, 26);
            this.btnTestarImpressora.Click += new EventHandler(this.TestarImpressora);
            this.grpImpressora.Controls.Add(this.btnTestarImpressora);
            this.tabImpressora.Controls.Add(this.grpImpressora);

            this.mainTabControl.TabPages.AddRange(new TabPage[] { generalTabPage, tabTerminal, tabParametrosPAF, tabECFs, tabImpressora });
            this.mainTabControl.SetBounds(8, 8, 548, 340);

            // Footer: the XML settings file (state) and the save/cancel buttons.
            this.grpArquivoXML = new GroupControl { Text = "Arquivo XML de configuração" };
            this.grpArquivoXML.SetBounds(8, 352, 548, 52);
            this.XmlEnabledCheck = new CheckEdit { Text = "Gravar" };
            this.XmlEnabledCheck.SetBounds(12, 22, 100, 20);
            this.grpArquivoXML.Controls.Add(this.XmlEnabledCheck);
            this.cmbUF = Combo(grpArquivoXML, this.lblUF = new Label(), "UF:", 20, Cidade.ListaUF);
            this.btnSalvar = new SimpleButton { Text = "Salvar" };
            this.btnSalvar.SetBounds(376, 412, 88, 28);
            this.btnSalvar.Click += new EventHandler(this.ConfirmButtonClick);
            this.btnCancelar = new SimpleButton { Text = "Cancelar", DialogResult = DialogResult.Cancel };
            this.btnCancelar.SetBounds(468, 412, 88, 28);

            this.CancelButton = this.btnCancelar;
            this.ClientSize = new System.Drawing.Size(564, 448);
            this.Controls.Add(this.mainTabControl);
            this.Controls.Add(this.grpArquivoXML);
            this.Controls.Add(this.btnSalvar);
            this.Controls.Add(this.btnCancelar);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmNovoParametro";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Parâmetros do caixa";
            this.Load += new EventHandler(this.HandleFormLoad);
            this.ResumeLayout(false);
        }

        private static XtraTabPage NovaAba(string texto)
        {
            return new XtraTabPage { Text = texto };
        }

        private static void Posicionar(Control pai, Label rotulo, string texto, Control editor, int y)
        {
            rotulo.Text = texto;
            rotulo.SetBounds(12, y + 3, 105, 20);
            editor.SetBounds(120, y, 260, 21);
            pai.Controls.Add(rotulo);
            pai.Controls.Add(editor);
        }

        /// <summary>
        /// A captioned text editor; with a property name it is bound to that configuration field.
        /// </summary>
        private TextEdit Texto(Control pai, Label rotulo, string texto, int y, string propriedade)
        {
            TextEdit editor = new TextEdit();
            Posicionar(pai, rotulo, texto, editor, y);
            if (propriedade != null)
                editor.DataBindings.Add("Text", this.ConfigBindingSource, propriedade, true, DataSourceUpdateMode.OnPropertyChanged);
            return editor;
        }

        private static ComboBoxEdit Combo(Control pai, Label rotulo, string texto, int y, params object[] itens)
        {
            ComboBoxEdit lista = new ComboBoxEdit();
            lista.Items.AddRange(itens);
            Posicionar(pai, rotulo, texto, lista, y);
            return lista;
        }

        /// <summary>
        /// The key of the AAC file: the same one EmissorECF gives, so both read the same data.
        /// </summary>
        private void HandleChaveEvent(object sender, ACBrFramework.ChaveEventArgs e)
        {
            e.Chave = "4xkwdtivegvofvoc";
        }

        /// <summary>
        /// Installs the Windows service KServiceDAT from the program folder (sc create).
        /// </summary>
        private void InstalarServicos()
        {
            string programa = Path.Combine(Application.StartupPath, "KServiceDAT.exe");
            using (Process sc = Process.Start(new ProcessStartInfo("sc", "create KServiceDAT binPath= \"" + programa + "\" start= auto") { UseShellExecute = false, CreateNoWindow = true }))
            {
                sc.WaitForExit();
                if (sc.ExitCode != 0)
                    throw new Exception("Não foi possível instalar o serviço KServiceDAT (sc: " + sc.ExitCode + ").");
            }
            LimparCache.MostrarMensagem("Serviço Verificar Abertura do Caixa instalado.");
        }

        /// <summary>
        /// Textos da tela.
        /// </summary>
        private static class Resources
        {
            public static class frmNovoParametro
            {
                public const string lblSalvando = "Salvando os parâmetros...";
                public const string ServidorPadrao = "localhost";
                public const string UsuarioPadrao = "zalvibex";
                public const string msg_ParametroSalvo = "Parâmetros salvos.";
                public const string msg_ErroSalvarPArametro = "Erro ao salvar os parâmetros: ";
                public const string msg_EditModelo = "Informe o modelo da impressora.";
                public const string msg_EditPorta = "Informe a porta da impressora.";
                public const string msg_EditEntidade = "Informe a velocidade da porta.";
                public const string msg_ConfirmarSalvarImpressora = "Testar a impressora {0} na porta {1} a {2} bps?";
                public const string msg_TitleMessageBox = "Impressora fiscal";
                public const string msg_ConfigSalva = "Impressora encontrada. A configuração é gravada ao salvar os parâmetros.";
            }
        }
    }
}
