/*
 * Runs the point-of-sale cashier screen and sets up the devices it uses when the form is built.
 * The constructor loads the logo, publishes the form in the static Instancia, reads the local
 * session and then calls CarregarEquipamentos. That method starts the scale when one is
 * configured, picks the fiscal emitter, looks for a card title with a TEF manager and then chooses
 * the receipt printer. ProdutoBalanca decides whether a barcode comes from a scale label, and
 * AtribuirDadosBalanca reads the weight or amount from it into lblPeso. Weights read from the
 * scale also land in lblPeso through OnLePeso.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Linq;
using System.Linq.Expressions;
using System.Drawing;

using NHibernate;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;

using zalviBex.Controles;
using zalviBex.Emissor;
using zalviBex.Enums;
using zalviBex.Helpers;
using zalviBex.Modelos;
using zalviBex.TEF;
using zalviBex.Util;
using ACBrFramework.TEFD;
using zalviBex.Impressao;

namespace zalviBex
{
    public partial class frmCaixa : XtraForm
    {
        #region ESCOPO
        
        #region CONSTANTES

        /// <summary>
        /// Holds the most recently constructed cashier form, because the constructor overwrites it
        /// each time.
        /// </summary>
        public static frmCaixa Instancia = null;

        #endregion CONSTANTES

        #region VARIAVEIS

        private StatusPDVEnum statusPdv = StatusPDVEnum.Livre;
        /// <summary>
        /// Receipt roll model; the constructor subscribes to its OnAtualizarBobina event.
        /// </summary>
        private Bobina bobina = new Bobina();

        public Venda Venda = null;
        private ISession session = null;
        private IEmissor emissor = null;
        private Boolean manualValueEnabled = false;
        public DadosConsumidorFinal DadosConsumidorFinal = null;

        private Boolean sellingInProgress = false;
        public Orcamento DAV_PV = null;

        public ImpressoraNF ImpressoraNF = null;

        public IEmissor Emissor { get { return emissor; } }
        /// <summary>
        /// Created at most once, by CarregarEquipamentos, and only when a scale model is
        /// configured.
        /// </summary>
        private ACBrFramework.BAL.ACBrBAL scale = null;

        private Boolean exibeLogo = false;
        #endregion VARIAVEIS

        #region CONTROLES

        private System.ComponentModel.IContainer components = null;
        private TextBox txtEntrada;
        private PictureBox logoPictureBox;
        private PictureBox picFundo;
        private LabelControl labelControl;
        private Label lblFuncionario;
        private Label lblCaption;
        private Label lblData;
        private System.Windows.Forms.Timer timerRelogio;
        private Label lblHora;
        private PictureBox iconPictureBox;
        private PictureBox picSeparador;
        private Label lblEntrada;
        private Label lblPeso;
        private Label customerLabel;
        private Label lblDesconto;
        private Label lblTroco;
        private CtrlBobina receiptRollControl;
        private Label lblCliente;
        private Label lblCursor;
        private System.Windows.Forms.Timer timerCursor;
        private Label totalLabel;
        private GridControl itemsGrid;
        private GridView itemsView;
        private GridColumn colCodigo;
        private GridColumn colDescricao;

        #endregion CONTROLES

        #region CONSTRUTORES
        
        public frmCaixa()
        {
            // Must run first, because CarregarLogo and the label assignments below use controls it
            // creates.
            InitializeComponent();

            this.CarregarLogo();

            frmCaixa.Instancia = this;

            this.bobina.OnAtualizarBobina += new Bobina.AtualizarBobinaHandler(bobina_OnAtualizarBobina);

            // The session has to be set before CarregarEquipamentos, which queries titles through
            // it.
            this.session = AppInfo.ConexaoLocal.Sessao;

            this.CarregarEquipamentos();

            this.lblFuncionario.Text = "PDV: " + AppInfo.Funcionario.RazaoSocial;
            this.lblCaption.Text = AppInfo.CaixaAberto;

            this.timerCursor.Enabled = false;

            if (AppInfo.DevMode)
            {
                if (Help.ShowMessageBox(AppInfo.MsgParametrizarEquipamento, AppInfo.MsgPDV, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    frmParametros frmParametros = new frmParametros();
                    frmParametros.ShowDialog();
                }
            }
        }

        public void CarregarLogo()
        {
            // A missing logo file leaves the picture box as the designer set it.
            if (File.Exists(Info.Layout.ImagemLogoPrincipal))
            {
                this.logoPictureBox.Image = Image.FromFile(Info.Layout.ImagemLogoPrincipal);
            }
        }

        #endregion CONSTRUTORES

        #region METODOS

        public void CarregarEquipamentos()
        {
            // Without a configuration no device is set up, and the emitter and printer stay null.
            if (AppInfo.Configuracao == null) { return; }
            IList<Titulo> titulos;
            string strNumeroCOM = "";

            // A model value above zero means a scale is configured.
            if ((int)EquipamentoHelper.ModeloBalanca(AppInfo.Configuracao) > 0)
            {
                // Holds the model's enum name, so Enum.Parse below works only if ACBrBAL's
                // ModeloBal has a member with the same name.
                strNumeroCOM = EquipamentoHelper.ModeloBalanca(AppInfo.Configuracao).ToString();

                try
                {
                    if (EquipamentoHelper.BitsBalanca(AppInfo.Configuracao) == 0)
                    {
                        Help.ShowMessageBox("Balança não configurada!", "CarregarEquipamentos", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if (scale == null)
                    {
                        scale = new ACBrFramework.BAL.ACBrBAL();
                        scale.Modelo = (ACBrFramework.BAL.ModeloBal)Enum.Parse(typeof(ACBrFramework.BAL.ModeloBal), strNumeroCOM);
                        scale.Porta = EquipamentoHelper.PortaBalanca(AppInfo.Configuracao);
                        scale.Device.Baud = EquipamentoHelper.BaudBalanca(AppInfo.Configuracao);
                        scale.Device.DataBits = EquipamentoHelper.BitsBalanca(AppInfo.Configuracao);
                        scale.Intervalo = EquipamentoHelper.IntervaloBalanca(AppInfo.Configuracao);

                        scale.OnLePeso += new EventHandler<ACBrFramework.BAL.LePesoEventArgs>(OnLePeso);

                        // Activation comes after the OnLePeso subscription, so readings sent from
                        // then on reach the handler.
                        scale.Ativar();
                    }
                }
                catch (Exception ex)
                {
                    Help.ShowMessageBox(AppInfo.MsgImpressoraNaoConfigurada + EquipamentoHelper.FormatarException(ex));
                }
            }

            this.ConfigurarEmissor();

            IQueryOver<Titulo, Titulo> query = this.session.QueryOver<Titulo>();
            // Take(1) makes this only an existence check for a card title that has a TEF manager
            // set.
            titulos = query.Where(x => x.TipoTitulo == TipoTituloEnum.Cartao && x.GerenciadorTEF != TefTipo.gpNenhum).Take(1).List<Titulo>();

            if (titulos.Count > 0)
            {
                Help.ShowMessageBox("Gerenciador Financeiro Definido!");
                GatewayTEF gatewayTEF = new GatewayTEF();
            }

            // The receipt printer is set up in every environment: the reports cut paper on it.
            ConfigurarImpressora();
        }

        private void ConfigurarImpressora()
        {
            // AppInfo.Configuracao is non-null here, because CarregarEquipamentos returns early
            // otherwise.
            ModeloImpressoraEnum eModelo = AppInfo.Configuracao.ModeloImpressora;

            // Only Bematech gets the ACBr printer; every other model falls back to the SAT
            // printer. A new printer object is made on every call.
            if (eModelo == ModeloImpressoraEnum.Bematech)
            {
                this.ImpressoraNF = new ImpressoraACBrNF();
            }
            else this.ImpressoraNF = new ImpressoraSAT();
        }

        private void ConfigurarEmissor()
        {
            // Keeps the first emitter, so its equipment is initialised only once even if
            // CarregarEquipamentos runs again.
            if (emissor != null) return;

            // Dev mode takes precedence over the configured environment; with no fiscal mode
            // chosen, the test emitter is used as well.
            if(AppInfo.DevMode) emissor = new EmissorTestes();
            else if (AppInfo.Configuracao.ModoTrabalhoFiscal == ModoTrabalhoFiscalEnum.PAFECF) emissor = new EmissorECF();
            else if (AppInfo.Configuracao.ModoTrabalhoFiscal == ModoTrabalhoFiscalEnum.NFCE) emissor = new EmissorNFCe();
            else emissor = new EmissorTestes();

            emissor.InicializarEquipamento();
        }

        public Boolean ProdutoBalanca(String codigoBarras)
        {
            // A configured label prefix of zero turns scale-label detection off.
            if (EquipamentoHelper.EtiquetaBalanca(AppInfo.Configuracao) > 0)
            {
                int tipoLeitor = EquipamentoHelper.EtiquetaBalanca(AppInfo.Configuracao);

                // Compares the configured prefix digit with the first character of the barcode.
                // For example, prefix 2 and "2000123012503" match.
                if (tipoLeitor.ToString() == codigoBarras.Substring(0, 1))
                {
                    // Only the length of 13 is checked; the digits themselves are not validated
                    // here.
                    return (codigoBarras.Length == 13);
                }
            }
            
            return false;
        }
        
        public void AtribuirDadosBalanca(Produto produto, String codigoBarras)
        {
            try
            {
                // Takes the five characters starting at index 7 and divides by 100. For
                // "2000123012503" that gives "01250", which becomes 12.50. Non-numeric text throws
                // here and is handled by the catch.
                decimal peso = decimal.Parse(codigoBarras.Substring(7, 5)) / 100;

                if (EquipamentoHelper.TipoEtiquetaBalanca(AppInfo.Configuracao) == TipoCapturaEtiquetaBalancaEnum.Valor)
                {
                    // On price labels the field is the total amount, so dividing by the unit price
                    // gives the quantity, rounded to 3 decimals: 12.50 / 25.00 = 0.500. A zero
                    // ValorVenda throws and also ends in the catch.
                    decimal pesoT = Global.Arredondar(peso / produto.ValorVenda, 3, false);
                    this.lblPeso.Text = pesoT.ToString();
                }
                else if (EquipamentoHelper.TipoEtiquetaBalanca(AppInfo.Configuracao) == TipoCapturaEtiquetaBalancaEnum.Peso)
                {
                    // In weight mode the same field is divided by 10 once more, so 12.50 becomes
                    // 1.250.
                    decimal pesoT = peso / 10;
                    this.lblPeso.Text = pesoT.ToString();
                }
            }
            catch (Exception ex)
            {
                Help.ShowMessageBox(AppInfo.MsgImpressoraNaoConfigurada + EquipamentoHelper.FormatarException(ex),
                    "LerBalancaException",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
        }
        
        #endregion METODOS

        #region EVENTOS

        private void OnLePeso(object sender, ACBrFramework.BAL.LePesoEventArgs e)
        {
            // Shows each reading raised by the scale, replacing whatever a barcode label last
            // wrote to lblPeso.
            lblPeso.Text = EquipamentoHelper.PesoBalanca(e).ToString();
        }

        #endregion EVENTOS

        #endregion ESCOPO
    }
}
