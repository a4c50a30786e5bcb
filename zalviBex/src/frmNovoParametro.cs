/*
 * Holds the controls of a parameter-editing form, plus an ACBrAAC component whose Chave event is
 * subscribed when the form is built. Two combo boxes drive the form: the index of cmbSecao decides
 * which of the terminal group, the ECF tab and the PAF tab is shown, and the index of
 * comboTipoParametro sets the caption of valueGroup. Picking index 1 in comboTipoParametro also
 * starts a check for a Windows service, with an offer to install it if it is absent. The handlers
 * read the combo and group fields directly, so those controls must exist before any handler runs.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;

using Cybevia.PDV.Controller;

namespace zalviBex
{
    public partial class frmNovoParametro : JanelaPDV
    {
        /// <summary>
        /// None of these control fields has an initializer, so each stays null until something
        /// assigns it, and the methods below dereference them without null checks.
        /// </summary>
        private System.Windows.Forms.Panel panelRoot;
        private DevExpress.XtraTab.XtraTabControl mainTabControl;
        private DevExpress.XtraTab.XtraTabPage generalTabPage;
        private DevExpress.XtraEditors.ComboBoxEdit comboTipoParametro;
        private System.Windows.Forms.Label lblTipo;
        private System.Windows.Forms.Label generalLabelOne;
        private DevExpress.XtraEditors.GroupControl valueGroup;
        private System.Windows.Forms.Label valueLabel;
        private DevExpress.XtraEditors.TextEdit editValor;
        private DevExpress.XtraTab.XtraTabPage tabTerminal;
        private System.Windows.Forms.Label lblSecao;
        private DevExpress.XtraEditors.ComboBoxEdit cmbSecao;
        private System.Windows.Forms.Label typeLabel;
        private DevExpress.XtraEditors.GroupControl grpTerminal;
        private DevExpress.XtraEditors.CheckEdit requiredCheck;
        private DevExpress.XtraEditors.ComboBoxEdit unitCombo;
        private System.Windows.Forms.Label unitLabel;
        private DevExpress.XtraEditors.ComboBoxEdit cmbAmbienteNFCe;
        private System.Windows.Forms.Label lblAmbienteNFCe;
        private DevExpress.XtraEditors.ButtonEdit edtCertificado;
        private System.Windows.Forms.Label lblCertificado;
        private DevExpress.XtraEditors.TextEdit minimumTextEdit;
        private System.Windows.Forms.Label minimumLabel;
        private DevExpress.XtraEditors.TextEdit txtSerieNFCe;
        private System.Windows.Forms.Label lblSerieNFCe;
        private DevExpress.XtraEditors.TextEdit txtTerminal;
        private System.Windows.Forms.Label lblTerminal;
        private DevExpress.XtraEditors.TextEdit formatTextEdit;
        private System.Windows.Forms.Label formatLabel;
        private DevExpress.XtraTab.XtraTabPage tabParametrosPAF;
        private DevExpress.XtraEditors.TextEdit txtNomePAF;
        private System.Windows.Forms.Label optionsNameLabel;
        private DevExpress.XtraEditors.TextEdit txtNumeroLaudo;
        private System.Windows.Forms.Label optionsCodeLabel;
        private DevExpress.XtraEditors.TextEdit txtVersaoER;
        private System.Windows.Forms.Label optionsDescriptionLabel;
        private DevExpress.XtraEditors.CheckEdit chkRealizaDAVNaoFiscal;
        private DevExpress.XtraEditors.CheckEdit chkRealizaDAVECF;
        private DevExpress.XtraEditors.CheckEdit chkRealizaPreVenda;
        private DevExpress.XtraEditors.CheckEdit chkCadastroPlacaBomba;
        private DevExpress.XtraEditors.CheckEdit chkBarSimiliarECFComum;
        private DevExpress.XtraEditors.CheckEdit chkAcumulaVolumeDiario;
        private DevExpress.XtraEditors.CheckEdit chkImpedeVendaVlrZero;
        private DevExpress.XtraEditors.CheckEdit chkArmazenaEncerranteIniFinal;
        private DevExpress.XtraEditors.CheckEdit chkRealizaDAVOS;
        private DevExpress.XtraEditors.CheckEdit chkUsaImpressoraNaoFiscal;
        private DevExpress.XtraEditors.CheckEdit chkDAVDiscrFormula;
        private DevExpress.XtraEditors.TextEdit extraTextEdit;
        private System.Windows.Forms.Label extraLabel;
        private DevExpress.XtraEditors.CheckEdit chkDAVConfAnexoII;
        private DevExpress.XtraEditors.CheckEdit chkBarSimiliarECFRestaurante;
        private DevExpress.XtraEditors.CheckEdit chkIndiceTecnicoProd;
        private DevExpress.XtraEditors.CheckEdit chkIntegradoComBombas;
        private DevExpress.XtraEditors.CheckEdit chkBarSimiliarBalanca;
        private DevExpress.XtraEditors.CheckEdit chkRealizaLancamentoMesa;
        private DevExpress.XtraEditors.GroupControl extraGroupOne;
        private DevExpress.XtraEditors.GroupControl extraGroupTwo;
        private DevExpress.XtraEditors.GroupControl extraGroupThree;
        private DevExpress.XtraEditors.GroupControl extraGroupFour;
        private DevExpress.XtraTab.XtraTabPage tabECFs;
        private DevExpress.XtraGrid.GridControl grdECFs;
        private DevExpress.XtraGrid.Views.Grid.GridView gvECFs;
        private DevExpress.XtraGrid.Columns.GridColumn colNumeroSerie;
        private DevExpress.XtraGrid.Columns.GridColumn colValorGT;
        private System.Windows.Forms.GroupBox gridBox;
        private DevExpress.XtraEditors.SimpleButton btnProcurarECF;
        private System.Windows.Forms.Label lblModeloECF;
        private System.Windows.Forms.Label lblPortaECF;
        private DevExpress.XtraEditors.ComboBoxEdit cmbPortaECF;
        private DevExpress.XtraEditors.ComboBoxEdit cmbModeloECF;
        private DevExpress.XtraEditors.SimpleButton gridRemoveButton;
        private DevExpress.XtraTab.XtraTabPage tabImpressora;
        private DevExpress.XtraEditors.GroupControl grpImpressora;
        private DevExpress.XtraEditors.SimpleButton btnTestarImpressora;
        private DevExpress.XtraEditors.ComboBoxEdit cmbModelo;
        private System.Windows.Forms.Label lblModeloImpressora;
        private DevExpress.XtraEditors.TextEdit serviceTextEdit;
        private System.Windows.Forms.Label serviceLabelTwo;
        private DevExpress.XtraEditors.ComboBoxEdit cmbVelocidade;
        private System.Windows.Forms.Label lblVelocidadeImpressora;
        private DevExpress.XtraEditors.ComboBoxEdit cmbPorta;
        private System.Windows.Forms.Label lblPortaImpressora;
        private DevExpress.XtraEditors.GroupControl serviceOptionsGroup;
        private DevExpress.XtraEditors.ComboBoxEdit serviceOptionsCombo;
        private System.Windows.Forms.Label serviceOptionsLabel;
        private DevExpress.XtraEditors.TextEdit serviceOptionsTextEdit;
        private System.Windows.Forms.Label serviceOptionsLabelTwo;
        private DevExpress.XtraEditors.ComboBoxEdit serviceOptionsFirstCombo;
        private System.Windows.Forms.Label serviceOptionsLabelThree;
        private DevExpress.XtraEditors.ComboBoxEdit serviceOptionsSecondCombo;
        private System.Windows.Forms.Label serviceOptionsLabelFour;
        private DevExpress.XtraTab.XtraTabPage actionsTabPage;
        private DevExpress.XtraEditors.GroupControl actionsGroup;
        private DevExpress.XtraEditors.SimpleButton actionsFirstButton;
        private DevExpress.XtraEditors.SimpleButton actionsSecondButton;
        private System.Windows.Forms.Label actionsLabel;
        private DevExpress.XtraEditors.TextEdit actionsTextEdit;
        private DevExpress.XtraEditors.SimpleButton actionsThirdButton;
        private DevExpress.XtraEditors.ComboBoxEdit actionsCombo;
        private System.Windows.Forms.Label actionsLabelTwo;
        private DevExpress.XtraEditors.SimpleButton actionsFourthButton;
        private DevExpress.XtraEditors.ComboBoxEdit actionsSecondCombo;
        private System.Windows.Forms.Label actionsLabelThree;
        private System.Windows.Forms.Label actionsLabelFour;
        private DevExpress.XtraEditors.TextEdit actionsTextEdit2;
        private DevExpress.XtraEditors.GroupControl grpArquivoXML;
        private System.Windows.Forms.Label lblUF;
        private System.Windows.Forms.Label footerLabelTwo;
        private DevExpress.XtraEditors.ComboBoxEdit cmbUF;
        private DevExpress.XtraEditors.CheckEdit XmlEnabledCheck;
        private System.Windows.Forms.Panel footerPanel;
        private DevExpress.XtraEditors.SimpleButton btnSalvar;
        private DevExpress.XtraEditors.SimpleButton btnCancelar;
        private System.Windows.Forms.BindingSource ConfigBindingSource;
        private System.Windows.Forms.Label lblVelocidadeECF;
        private DevExpress.XtraEditors.ComboBoxEdit cmbVelocidadeECF;
        /// <summary>
        /// Being a field initializer, this runs before the constructor body, so the Chave
        /// subscription in the constructor always finds an instance; each form gets its own
        /// component.
        /// </summary>
        private ACBrFramework.AAC.ACBrAAC acbrAac = new ACBrFramework.AAC.ACBrAAC();
        /// <summary>
        /// Computed once per form when field initializers run, so a later change to
        /// AppInfo.DiretorioAplicacao is not picked up; for example a directory of C:\App gives
        /// C:\App\acbrlib.ini.
        /// </summary>
        private string caminhoArquivoAAC = Path.Combine(AppInfo.DiretorioAplicacao, "acbrlib.ini");

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public frmNovoParametro()
        {
            // Must come first: the handlers below read combo boxes and groups that are null until
            // this call.
            InitializeComponent();

            // The handler stays attached for as long as acbrAac lives, and this form is what holds
            // acbrAac.
            acbrAac.Chave += new EventHandler<ACBrFramework.ChaveEventArgs>(HandleChaveEvent);
        }

        /// <summary>
        /// Sets valueGroup's caption from comboTipoParametro: only index 0 gives "Mostrar"; every
        /// other index, including -1 when nothing is selected, gives "Ocultar".
        /// </summary>
        void UpdateGroupCaption()
        {
            valueGroup.Text = (comboTipoParametro.SelectedIndex == 0 ? "Mostrar" : "Ocultar");
        }

        /// <summary>
        /// Has the event-handler signature but ignores sender and e, and does work only when
        /// comboTipoParametro is at index 1; if the service is found it returns without a further
        /// message.
        /// </summary>
        private void CheckServiceStatus(object sender, EventArgs e)
        {
            if (comboTipoParametro.SelectedIndex == 1)
            {
                // Shown before the try, so an exception raised while showing this message is not
                // handled by the catch below.
                LimparCache.MostrarMensagem("Atenção!\n Este sistema será desligado até que o caixa seja aberto pelo permitido.");
                try
                {
                    // GetServices lists the services on the local machine, and == compares names
                    // exactly and case-sensitively; FirstOrDefault returns null when no name
                    // matches, which is the only case handled below.
                    ServiceController OServico = ServiceController.GetServices().FirstOrDefault(get => get.ServiceName == "KServiceDAT");
                    if (OServico == null)
                    {
                        // The loading screen is hidden only here and in the catch; when the
                        // service exists it is left as it was.
                        LimparCache.OcultarTelaCarregando();
                        DialogResult resposta = LimparCache.MostrarMensagem("Atenção!\n Este serviço não está instalado no sistema.\n Para que o serviço fique ativo e o sistema permaneça inativo só até que seja aberto,  é necessário instalar o serviço.", "Aviso", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        // Only Yes leads to installation; any other answer ends in the
                        // informational message about installing manually.
                        if (resposta == DialogResult.Yes)
                        {
                            // Runs inside the try, so an exception thrown during installation
                            // reaches the catch and is shown as a message rather than escaping the
                            // handler.
                            InstalarServicos();
                        }
                        else
                            LimparCache.MostrarMensagem("Serviço Verificar Abertura do Caixa não foi instalado.\n Caso queira instalar, por favor, instale manualmente.", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                catch (Exception ex)
                {
                    // Reached by a failure in the service lookup, in the question dialog or in
                    // installation; it hides the loading screen and shows the exception text, and
                    // nothing here reverts the combo selection.
                    LimparCache.OcultarTelaCarregando();
                    // The handler then returns normally, so the form stays open with index 1 still
                    // selected.
                    LimparCache.MostrarMensagem(ex.Message, "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Question);
                }
            }
        }

        void UpdateTabVisibility()
        {
            // Each of these three is visible for exactly one index of cmbSecao, so at most
            // one shows at a time. Index 0, or -1 with nothing selected, hides all three.
            grpTerminal.Visible = cmbSecao.SelectedIndex == 1;
            // Worked case: with cmbSecao at index 2, grpTerminal and tabParametrosPAF become
            // hidden and only tabECFs shows; index 3 flips that to the PAF tab alone.
            tabECFs.PageVisible = cmbSecao.SelectedIndex == 2;
            tabParametrosPAF.PageVisible = cmbSecao.SelectedIndex == 3;
        }

        /// <summary>
        /// Ignores sender and e and recomputes visibility from scratch every time, so raising it
        /// repeatedly, or from several controls, gives the same result.
        /// </summary>
        private void OnParameterTypeChanged(object sender, EventArgs e)
        {
            // The visibility is derived from cmbSecao's current index, not from
            // comboTipoParametro.
            UpdateTabVisibility();
        }
    }
}
