/*
 * Runs the payment step of a point-of-sale sale. The operator types a payment title code, then an
 * amount, and each accepted payment is added to a list whose total drives the remaining balance.
 * Key handlers switch input between the code field and the value field through tipoCursor, and the
 * blinking lblCursor marks the active field. Card titles with a TEF manager go through GatewayTEF
 * before being recorded, while duplicata titles open client and installment dialogs instead. Once
 * the balance reaches the threshold, the collected list is handed to the cashier screen to
 * complete the sale.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using zalviBex.TEF;
using zalviBex.Controles;
using zalviBex.Enums;
using zalviBex.Modelos;
using zalviBex.Util;
using ACBrFramework.TEFD;
using Singletons;

namespace zalviBex
{
    /// <summary>
    /// Payment-closing dialog. Payments go into parcelas, and the outstanding balance is always
    /// venda.ValorLiquido minus their sum. The dialog closes with OK after FinalizarVenda, or with
    /// Cancel from Escape.
    /// </summary>
    public class frmFechamentoVenda : XtraForm
    {
        /// <summary>
        /// Payments collected so far. Their ValorInformado sum is what the balance subtracts, so
        /// anything added here lowers the balance at once.
        /// </summary>
        private List<VendaPag> parcelas;
        /// <summary>
        /// The sale shared with the cashier screen. Its totals can change while the dialog is open,
        /// through the discount dialog.
        /// </summary>
        private Venda venda;
        /// <summary>
        /// When true, the next digit typed in value mode replaces the prefilled amount instead of
        /// being appended to it.
        /// </summary>
        private bool substituirValor;
        /// <summary>
        /// Which field digits, Backspace and Enter act on. Only CodCliente and Valor are handled;
        /// any other state is ignored by every handler.
        /// </summary>
        private ToggleState tipoCursor;
        private System.ComponentModel.IContainer components;
        private PictureBox pictureBox1;
        private TextBox textBox1;
        private ListBox listBox1;
        public Panel pnlAguarde;
        private PictureBox picAguarde;
        private LabelControl lblAguarde;
        private PictureBox pictureBox2;
        private LabelControl labelControl1;
        private Label lblTitulos;
        private Label label1;
        private Label lblNomeCliente;
        private Label lblValorInputado;
        private Label lblSaldoDebito;
        private CtrlBobina ctrlBobina;
        private Label lblCursor;
        private System.Windows.Forms.Timer timer1;
        private Label lblTotalVenda;
        private Label lblDescontoAcrescimo;
        private Label lblRecebido;
        private Label lblTotalPagar;

        /// <summary>
        /// Holds the most recently constructed dialog, set in the constructor right after the
        /// controls exist.
        /// </summary>
        public static frmFechamentoVenda Instancia = null;

        /// <summary>
        /// The order matters: controls must exist before AtualizarBobina and CarregarLayout touch
        /// them, and the layout must be applied before AtualizarPosicaoCursor reads label
        /// positions.
        /// </summary>
        public frmFechamentoVenda()
        {
            parcelas = new List<VendaPag>();
            venda = frmCaixa.Instancia.Venda;
            substituirValor = true;
            tipoCursor = ToggleState.CodCliente;
            components = null;

            InitializeComponent();

            Instancia = this;

            AtualizarBobina();

            lblSaldoDebito.Text = GetSaldoDebitoVenda().ToString(StringTable.LookupName(7380));

            CarregarLayout();

            // Loads the titles allowed at the PDV, sorted by CodigoPDV, and builds the on-screen
            // legend by appending one formatted entry per title.
            var sessao = AppInfo.ConexaoLocal.Factory.OpenSession();
            var listaTitulo = sessao.QueryOver<Titulo>()
                .Where(m => m.PermitirPDV)
                .OrderBy(m => m.CodigoPDV).Asc
                .List();
            sessao.Dispose();

            lblTitulos.Text = "";

            foreach (var titulo in listaTitulo)
            {
                lblTitulos.Text += String.Format(StringTable.LookupName(10350), titulo.CodigoPDV, titulo.Descricao);
            }

            // Prefills the amount with the full net total, because nothing has been received yet.
            textBox1.Text = venda.ValorLiquido.ToString(StringTable.LookupName(7380));
            lblTotalVenda.Text = venda.ValorLiquido.ToString(StringTable.LookupName(2168));
            lblDescontoAcrescimo.Text = StringTable.LookupName(7385);
            lblRecebido.Text = StringTable.LookupName(9002);
            lblTotalPagar.Text = StringTable.LookupName(9002);

            AtualizarPosicaoCursor();
        }

        /// <summary>
        /// Rebuilds the sale summary from scratch, so it can be called again after the totals
        /// change. Discount and surcharge lines appear only when their value is above zero.
        /// </summary>
        public void AtualizarBobina()
        {
            listBox1.Items.Clear();
            listBox1.Items.Add("".PadRight(ArrayIndexHelper.GetArrayIndex(3592), (char)ArrayIndexHelper.GetArrayIndex(3596)));
            listBox1.Items.Add(StringTable.LookupName(8813).PadRight(ArrayIndexHelper.GetArrayIndex(3600)));
            listBox1.Items.Add("".PadRight(ArrayIndexHelper.GetArrayIndex(3604), (char)ArrayIndexHelper.GetArrayIndex(3608)));
            listBox1.Items.Add(string.Format(StringTable.LookupName(8852), venda.ValorBruto));
            if (venda.ValorDesconto > 0)
            {
                listBox1.Items.Add(string.Format(StringTable.LookupName(8891), venda.ValorDesconto));
            }
            if (venda.ValorAcrescimo > 0)
            {
                listBox1.Items.Add(string.Format(StringTable.LookupName(8926), venda.ValorAcrescimo));
            }
            listBox1.Items.Add(string.Format(StringTable.LookupName(8959), venda.ValorLiquido));
        }

        /// <summary>
        /// Sets the background image and window size from the layout settings, applies per-control
        /// settings, and then moves the overlay controls onto the background picture.
        /// </summary>
        public void CarregarLayout()
        {
            pictureBox1.Image = Image.FromFile(Info.Layout.ImagemFundoFechamento);

            this.Size = new Size(Info.Layout.ResolucaoW, Info.Layout.ResolucaoH);

            PdvLayout.AplicarConfiguracaoControle(this.Name, listBox1);
            PdvLayout.AplicarConfiguracaoControle(this.Name, textBox1);
            PdvLayout.AplicarConfiguracaoControle(this.Name, labelControl1);
            PdvLayout.AplicarConfiguracaoControle(this.Name, label1);
            PdvLayout.AplicarConfiguracaoControle(this.Name, lblNomeCliente);
            PdvLayout.AplicarConfiguracaoControle(this.Name, listBox1);
            PdvLayout.AplicarConfiguracaoControle(this.Name, lblValorInputado);
            PdvLayout.AplicarConfiguracaoControle(this.Name, lblSaldoDebito);
            PdvLayout.AplicarConfiguracaoControle(this.Name, pictureBox2);
            PdvLayout.AplicarConfiguracaoControle(this.Name, lblTitulos);
            PdvLayout.AplicarConfiguracaoControle(this.Name, ctrlBobina);
            PdvLayout.AplicarConfiguracaoControle(this.Name, lblCursor);
            PdvLayout.AplicarConfiguracaoControle(this.Name, lblTotalVenda);
            PdvLayout.AplicarConfiguracaoControle(this.Name, lblDescontoAcrescimo);
            PdvLayout.AplicarConfiguracaoControle(this.Name, lblRecebido);
            PdvLayout.AplicarConfiguracaoControle(this.Name, lblTotalPagar);

            AnexarAoFundo(pictureBox2);
            AnexarAoFundo(labelControl1);
            AnexarAoFundo(lblTitulos);
            AnexarAoFundo(label1);
            AnexarAoFundo(lblNomeCliente);
            AnexarAoFundo(lblValorInputado);
            AnexarAoFundo(lblSaldoDebito);
            AnexarAoFundo(ctrlBobina);
            AnexarAoFundo(lblCursor);
            AnexarAoFundo(lblTotalVenda);
            AnexarAoFundo(lblDescontoAcrescimo);
            AnexarAoFundo(lblRecebido);
            AnexarAoFundo(lblTotalPagar);

            // Raised last so that its siblings on the background picture never cover the blinking
            // marker.
            lblCursor.BringToFront();
        }

        /// <summary>
        /// WinForms transparency paints the parent's content, so a control must have pictureBox1 as
        /// its parent for the background image to show through it.
        /// </summary>
        private void AnexarAoFundo(Control controle)
        {
            controle.Parent = pictureBox1;
            controle.BackColor = Color.Transparent;
        }

        /// <summary>
        /// Puts the marker beside the code label or above the value label, with fixed offsets. Any
        /// other cursor state leaves it where it is.
        /// </summary>
        public void AtualizarPosicaoCursor()
        {
            if (tipoCursor == ToggleState.CodCliente)
            {
                lblCursor.Location = new Point(label1.Location.X - ArrayIndexHelper.GetArrayIndex(3616), label1.Location.Y - ArrayIndexHelper.GetArrayIndex(3620));
            }
            else if (tipoCursor == ToggleState.Valor)
            {
                lblCursor.Location = new Point(lblValorInputado.Location.X, lblValorInputado.Location.Y - ArrayIndexHelper.GetArrayIndex(3628));
            }
        }

        /// <summary>
        /// A zero or negative balance shows the looked-up placeholder text instead of a number. The
        /// discount label shows discount minus surcharge; for example, 10 and 3 give 7.
        /// </summary>
        public void AtualizarValores()
        {
            var saldo = GetSaldoDebitoVenda();
            lblValorInputado.Text = saldo > 0 ? GetSaldoDebitoVenda().ToString(StringTable.LookupName(7380)) : StringTable.LookupName(9002);
            textBox1.Text = venda.ValorBruto.ToString(StringTable.LookupName(7380));
            lblSaldoDebito.Text = saldo > 0 ? GetSaldoDebitoVenda().ToString(StringTable.LookupName(7380)) : StringTable.LookupName(9002);
            lblTotalPagar.Text = venda.ValorLiquido.ToString(StringTable.LookupName(7380));
            lblRecebido.Text = GetTotalRecebido().ToString(StringTable.LookupName(7380));
            lblDescontoAcrescimo.Text = (venda.ValorDesconto - venda.ValorAcrescimo).ToString(StringTable.LookupName(7380));
        }

        /// <summary>
        /// An empty list sums to 0, so the balance equals ValorLiquido. Change is included here, so
        /// 50 paid on a balance of 35 drives the balance to -15.
        /// </summary>
        private decimal GetTotalRecebido()
        {
            return parcelas.Sum(m => m.ValorInformado);
        }

        private decimal GetSaldoDebitoVenda()
        {
            var recebido = GetTotalRecebido();
            return (venda.ValorLiquido - recebido);
        }

        /// <summary>
        /// Looks up the title by the code typed into label1. An empty code returns null silently;
        /// an unknown code shows a message and returns null.
        /// </summary>
        private Titulo ObterTitulo()
        {
            if (String.IsNullOrEmpty(label1.Text))
                return null;

            var sessao = AppInfo.ConexaoLocal.Factory.OpenSession();
            var titulo = sessao.QueryOver<Titulo>()
                .Where(m => m.CodigoPDV == (label1.Text))
                .SingleOrDefault();
            sessao.Dispose();

            if (titulo == null)
                MessageBox.Show(StringTable.LookupName(9014));

            return titulo;

        }

        /// <summary>
        /// Only duplicata titles do anything here; any other title returns true with nothing added.
        /// A client is required first, and declining the client picker aborts with a warning.
        /// </summary>
        private bool LancarCrediario()
        {
            var titulo = ObterTitulo();

            if (titulo.TipoTitulo == TipoTituloEnum.Duplicata)
            {
                if (venda.Cliente == null)
                {
                    using (var frmCliente = new frmClientes())
                        if (frmCliente.ShowDialog() == DialogResult.OK && frmCliente.ClienteSelecionado != null)
                            venda.Cliente = frmCliente.ClienteSelecionado;
                        else
                        {
                            MessageBox.Show(StringTable.LookupName(9083), StringTable.LookupName(1329), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return false;
                        }
                }

                using (var frmParcelas = new frmPrazo(parcelas))
                    if (frmParcelas.ShowDialog() == DialogResult.OK)
                    {
                        // Only installments due after today are kept. Each one is tagged with the
                        // title and printed on the receipt control.
                        foreach (var parcela in frmParcelas.ListaParcelas.Where(m => m.DataVencimento > DateTime.Today))
                        {
                            parcela.Titulo = titulo;
                            parcelas.Add(parcela);
                            ctrlBobina.EfetuarPag(parcela);
                        }
                    }
                    else
                        return false;
            }

            return true;
        }

        private void FrmFechamentoVendaKeydown(object sender, KeyEventArgs e)
        {
            // The configured key opens the discount/surcharge dialog. The values and summary are
            // refreshed afterwards, because the sale totals may have changed.
            if (e.KeyData == (Keys)ArrayIndexHelper.GetArrayIndex(3684))
            {
                var frmDescontoAcrescimo = new frmDescontoAcrescimo();
                frmDescontoAcrescimo.ShowDialog();
                frmDescontoAcrescimo.Dispose();
                AtualizarValores();
                AtualizarBobina();
            }
            else if (e.KeyData == Keys.Escape)
            {
                // Escape steps back one level at a time: value mode returns to code entry, a typed
                // code is cleared next, and only an empty code field cancels the sale.
                if (tipoCursor == ToggleState.Valor)
                {
                    substituirValor = true;
                    lblNomeCliente.ResetText();
                    label1.ResetText();
                    tipoCursor = ToggleState.CodCliente;
                    AtualizarPosicaoCursor();
                }
                else
                {
                    if (tipoCursor == ToggleState.CodCliente && !string.IsNullOrEmpty(label1.Text))
                    {
                        lblNomeCliente.ResetText();
                        label1.ResetText();
                        AtualizarPosicaoCursor();
                        return;
                    }

                    // A pending DAV/PV must be confirmed and deleted before cancelling. Answering
                    // No keeps the dialog open.
                    if (frmCaixa.Instancia.DAV_PV != null)
                    {
                        if (MessageBox.Show(StringTable.LookupName(9217), StringTable.LookupName(1922), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            frmCaixa.Instancia.ExcluirDAV_PV();
                        else
                            return;
                    }

                    // Payments already attached to the sale are dropped before the Cancel result
                    // is set.
                    venda.Pagamentos.Clear();
                    this.DialogResult = DialogResult.Cancel;
                }
            }
            else if (e.KeyData == Keys.Back)
            {
                if (tipoCursor == ToggleState.CodCliente)
                {
                    if (!string.IsNullOrEmpty(label1.Text))
                        label1.Text = label1.Text.Substring(0, label1.Text.Length - 1);
                }
                else if (tipoCursor == ToggleState.Valor)
                {
                    if (!string.IsNullOrEmpty(lblValorInputado.Text))
                        lblValorInputado.Text = lblValorInputado.Text.Substring(0, lblValorInputado.Text.Length - 1);
                }
            }
            else if (e.KeyData == Keys.Enter)
            {
                // In code mode a duplicata goes straight to installments and completion. Any other
                // title shows its description, prefills the balance and moves input to the amount.
                if (tipoCursor == ToggleState.CodCliente)
                {
                    var titulo = ObterTitulo();

                    if (titulo != null)
                    {
                        if (titulo.TipoTitulo == TipoTituloEnum.Duplicata)
                        {
                            if (LancarCrediario())
                                FinalizarVenda();
                            return;
                        }

                        lblNomeCliente.Text = titulo.Descricao;
                        lblValorInputado.Text = GetSaldoDebitoVenda().ToString(StringTable.LookupName(7380));
                        tipoCursor = ToggleState.Valor;
                        AtualizarPosicaoCursor();
                    }
                }
                else if (tipoCursor == ToggleState.Valor)
                {
                    // On failure the cursor stays on the amount so the operator can correct it. On
                    // success LancarPagamento has already reset the fields.
                    if (LancarPagamento())
                        AlterarCursor(ToggleState.CodCliente);
                    else
                        AlterarCursor(ToggleState.Valor);
                }
            }
        }

        /// <summary>
        /// Keeps the state and the marker position in step; changing tipoCursor alone would leave
        /// the marker over the old field.
        /// </summary>
        private void AlterarCursor(ToggleState tipo)
        {
            tipoCursor = tipo;
            AtualizarPosicaoCursor();
        }

        /// <summary>
        /// An amount above the balance is allowed only when the emitter allows card change and the
        /// excess is no more than its maximum. Example: balance 80, card 100 gives excess 20,
        /// which is refused if the maximum is 10. Errors are shown and null is returned, as when
        /// the terminal declines.
        /// </summary>
        private GatewayTEF TransacaoTEF(decimal valor)
        {
            try
            {
                if (valor > GetSaldoDebitoVenda())
                {
                    if (!frmCaixa.Instancia.Emissor.PermitirTrocoCartao)
                        throw new zalviBexException(StringTable.LookupName(9499));

                    var excedente = valor - GetSaldoDebitoVenda();
                    if (excedente > frmCaixa.Instancia.Emissor.ValorMaximoTrocoCartao)
                        throw new zalviBexException(String.Format(StringTable.LookupName(9564), excedente));
                }

                // ObterTitulo reads label1 again here, so the code must still be typed at this
                // point. LancarPagamento clears it only after the transaction.
                var tef = new GatewayTEF();
                if (tef.EfetuarPagamento(ObterTitulo(), valor))
                    return tef;

                return null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, StringTable.LookupName(1922), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// Returns false without recording anything when the title is unknown, the amount is zero
        /// or negative, or the TEF transaction fails.
        /// </summary>
        private bool LancarPagamento()
        {
            var titulo = ObterTitulo();

            if (titulo == null)
                return false;

            decimal valor;
            // A failed parse leaves valor at 0, which the check below rejects; an empty field ends
            // the same way.
            decimal.TryParse(lblValorInputado.Text, out valor);

            if (valor <= 0)
                return false;

            // The change is what is paid above the balance, e.g. 50 on a balance of 35 gives 15.
            decimal troco = Math.Max(0, valor - GetSaldoDebitoVenda());
            GatewayTEF tef = null;

            // Only card titles with a TEF manager go through the terminal. Other titles are
            // recorded directly.
            if (titulo.TipoTitulo == TipoTituloEnum.Cartao && titulo.GerenciadorTEF != TefTipo.gpNenhum)
            {
                tef = TransacaoTEF(valor);
                if (tef == null)
                    return false;
            }

            // With 50 on a balance of 35, ValorInformado is 50, ValorPago is 35 and ValorTroco is
            // 15. The GatewayTEF object, or null, travels with the payment.
            var parcela = new VendaPag();
            parcela.ValorInformado = valor;
            parcela.ValorPago = valor - troco;
            parcela.Titulo = titulo;
            parcela.ObjetoPagamento = tef;
            parcela.ValorTroco = troco;
            parcela.DataVencimento = DateTime.Today;

            parcelas.Add(parcela);
            ctrlBobina.EfetuarPag(parcela);

            label1.ResetText();
            lblValorInputado.ResetText();
            lblNomeCliente.ResetText();

            lblSaldoDebito.Text = GetSaldoDebitoVenda().ToString(StringTable.LookupName(7380));
            AtualizarValores();

            // The balance is compared with a fixed decimal threshold. At or below it the sale is
            // finalized; otherwise focus returns to code entry for the next payment.
            if (GetSaldoDebitoVenda() <= new decimal(ArrayIndexHelper.GetArrayIndex(3824), ArrayIndexHelper.GetArrayIndex(3828), ArrayIndexHelper.GetArrayIndex(3832), ArrayIndexHelper.GetArrayIndex(3836) != 0, (byte)ArrayIndexHelper.GetArrayIndex(3840)))
                FinalizarVenda();
            else
                label1.Focus();

            // The next amount typed will replace the prefilled text, not extend it.
            tipoCursor = ToggleState.CodCliente;
            substituirValor = true;
            return true;
        }

        /// <summary>
        /// The payment list and two fixed flags go to the cashier screen. Only a successful result
        /// sets OK; on failure the dialog stays open with its payments intact.
        /// </summary>
        private void FinalizarVenda()
        {
            if (frmCaixa.Instancia.FinalizarVenda(parcelas, ArrayIndexHelper.GetArrayIndex(3860) != 0, ArrayIndexHelper.GetArrayIndex(3864) != 0))
                this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Mostra o aviso de espera com o texto dado, enquanto o emissor trabalha.
        /// </summary>
        public void AtualizarTelaAvisoAguarde(string texto)
        {
            lblAguarde.Text = texto;
            pnlAguarde.Visible = true;
            pnlAguarde.BringToFront();
            // Pumps pending messages so the panel paints before the caller carries on with its
            // blocking work.
            Application.DoEvents();
        }

        private void FrmFechamentoVendaShown(object sender, EventArgs e)
        {
            AtualizarValores();
        }

        /// <summary>
        /// Only digits and commas are accepted. In value mode the first key replaces the prefilled
        /// balance: with "35,00" shown, typing 5 then 0 gives "50".
        /// </summary>
        private void FrmFechamentoVendaKeyPress(object sender, KeyPressEventArgs e)
        {
            if (char.IsNumber(e.KeyChar) || e.KeyChar == ',')
            {
                if (tipoCursor == ToggleState.CodCliente)
                {
                    label1.Text = String.Concat(label1.Text, e.KeyChar.ToString());
                }
                else if (tipoCursor == ToggleState.Valor)
                {
                    var digito = e.KeyChar.ToString();
                    if (substituirValor)
                        lblValorInputado.Text = digito;
                    else
                        lblValorInputado.Text = String.Concat(lblValorInputado.Text, e.KeyChar.ToString());

                    substituirValor = false;
                }
            }
        }

        /// <summary>
        /// Toggling visibility on each tick makes the marker blink, and only while the form is
        /// shown.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                lblCursor.Visible = !lblCursor.Visible;
            }
        }

        /// <summary>
        /// ORs a fixed extended-style flag into the parameters Windows reads when it creates the
        /// window handle.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams _cp = base.CreateParams;
                _cp.ExStyle = _cp.ExStyle | ArrayIndexHelper.GetArrayIndex(3900);
                return _cp;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls with their default placement and wires the Shown, KeyDown and
        /// KeyPress handlers. CarregarLayout later overrides layout and parents.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFechamentoVenda));
            this.textBox1 = new TextBox();
            this.listBox1 = new ListBox();
            this.pnlAguarde = new Panel();
            this.lblAguarde = new LabelControl();
            this.picAguarde = new PictureBox();
            this.pictureBox1 = new PictureBox();
            this.pictureBox2 = new PictureBox();
            this.labelControl1 = new LabelControl();
            this.lblTitulos = new Label();
            this.label1 = new Label();
            this.lblNomeCliente = new Label();
            this.lblValorInputado = new Label();
            this.lblSaldoDebito = new Label();
            this.lblCursor = new Label();
            this.ctrlBobina = new CtrlBobina();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.lblTotalVenda = new Label();
            this.lblDescontoAcrescimo = new Label();
            this.lblRecebido = new Label();
            this.lblTotalPagar = new Label();
            this.pnlAguarde.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picAguarde)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.BackColor = Color.White;
            this.textBox1.BorderStyle = (BorderStyle)ArrayIndexHelper.GetArrayIndex(3908);
            this.textBox1.Font = new Font(StringTable.LookupName(3693), ArrayIndexHelper.GetArrayFloat(3912), (FontStyle)ArrayIndexHelper.GetArrayIndex(3916), (GraphicsUnit)ArrayIndexHelper.GetArrayIndex(3920), (byte)ArrayIndexHelper.GetArrayIndex(3924));
            this.textBox1.ForeColor = Color.Black;
            this.textBox1.Location = new Point(ArrayIndexHelper.GetArrayIndex(3928), ArrayIndexHelper.GetArrayIndex(3932));
            this.textBox1.Name = StringTable.LookupName(9728);
            this.textBox1.Size = new Size(ArrayIndexHelper.GetArrayIndex(3936), ArrayIndexHelper.GetArrayIndex(3940));
            this.textBox1.TabIndex = ArrayIndexHelper.GetArrayIndex(3944);
            this.textBox1.TextAlign = (HorizontalAlignment)ArrayIndexHelper.GetArrayIndex(3948);
            this.textBox1.Visible = ArrayIndexHelper.GetArrayIndex(3952) != 0;
            // 
            // listBox1
            // 
            this.listBox1.BorderStyle = (BorderStyle)ArrayIndexHelper.GetArrayIndex(3956);
            this.listBox1.Font = new Font(StringTable.LookupName(9755), ArrayIndexHelper.GetArrayFloat(3960), (FontStyle)ArrayIndexHelper.GetArrayIndex(3964), (GraphicsUnit)ArrayIndexHelper.GetArrayIndex(3968), (byte)ArrayIndexHelper.GetArrayIndex(3972));
            this.listBox1.FormattingEnabled = ArrayIndexHelper.GetArrayIndex(3976) != 0;
            this.listBox1.ItemHeight = ArrayIndexHelper.GetArrayIndex(3980);
            this.listBox1.Location = new Point(ArrayIndexHelper.GetArrayIndex(3984), ArrayIndexHelper.GetArrayIndex(3988));
            this.listBox1.Name = StringTable.LookupName(9778);
            this.listBox1.Size = new Size(ArrayIndexHelper.GetArrayIndex(3992), ArrayIndexHelper.GetArrayIndex(3996));
            this.listBox1.TabIndex = ArrayIndexHelper.GetArrayIndex(4000);
            this.listBox1.Visible = ArrayIndexHelper.GetArrayIndex(4004) != 0;
            // 
            // pnlAguarde
            // 
            this.pnlAguarde.BorderStyle = (BorderStyle)ArrayIndexHelper.GetArrayIndex(4008);
            this.pnlAguarde.Controls.Add(this.lblAguarde);
            this.pnlAguarde.Controls.Add(this.picAguarde);
            this.pnlAguarde.Location = new Point(ArrayIndexHelper.GetArrayIndex(4012), ArrayIndexHelper.GetArrayIndex(4016));
            this.pnlAguarde.Name = StringTable.LookupName(9797);
            this.pnlAguarde.Size = new Size(ArrayIndexHelper.GetArrayIndex(4020), ArrayIndexHelper.GetArrayIndex(4024));
            this.pnlAguarde.TabIndex = ArrayIndexHelper.GetArrayIndex(4028);
            this.pnlAguarde.Visible = ArrayIndexHelper.GetArrayIndex(4032) != 0;
            // 
            // lblAguarde
            // 
            this.lblAguarde.Appearance.BackColor = Color.Transparent;
            this.lblAguarde.Appearance.BackColor2 = Color.Transparent;
            this.lblAguarde.Appearance.Font = new Font(StringTable.LookupName(7781), ArrayIndexHelper.GetArrayFloat(4036), (FontStyle)ArrayIndexHelper.GetArrayIndex(4040), (GraphicsUnit)ArrayIndexHelper.GetArrayIndex(4044), (byte)ArrayIndexHelper.GetArrayIndex(4048));
            this.lblAguarde.Appearance.ForeColor = Color.White;
            this.lblAguarde.Appearance.TextOptions.HAlignment = (DevExpress.Utils.HorzAlignment)ArrayIndexHelper.GetArrayIndex(4052);
            this.lblAguarde.Appearance.TextOptions.VAlignment = (DevExpress.Utils.VertAlignment)ArrayIndexHelper.GetArrayIndex(4056);
            this.lblAguarde.AutoSizeMode = (LabelAutoSizeMode)ArrayIndexHelper.GetArrayIndex(4060);
            this.lblAguarde.Location = new Point(ArrayIndexHelper.GetArrayIndex(4064), ArrayIndexHelper.GetArrayIndex(4068));
            this.lblAguarde.Name = StringTable.LookupName(9818);
            this.lblAguarde.Size = new Size(ArrayIndexHelper.GetArrayIndex(4072), ArrayIndexHelper.GetArrayIndex(4076));
            this.lblAguarde.TabIndex = ArrayIndexHelper.GetArrayIndex(4080);
            this.lblAguarde.Text = StringTable.LookupName(9853);
            // 
            // picAguarde
            // 
            this.picAguarde.BackgroundImage = ImageResources.Splash;
            this.picAguarde.BackgroundImageLayout = (ImageLayout)ArrayIndexHelper.GetArrayIndex(4084);
            this.picAguarde.Dock = (DockStyle)ArrayIndexHelper.GetArrayIndex(4088);
            this.picAguarde.Location = new Point(ArrayIndexHelper.GetArrayIndex(4092), ArrayIndexHelper.GetArrayIndex(4096));
            this.picAguarde.Name = StringTable.LookupName(9864);
            this.picAguarde.Size = new Size(ArrayIndexHelper.GetArrayIndex(4100), ArrayIndexHelper.GetArrayIndex(4104));
            this.picAguarde.TabIndex = ArrayIndexHelper.GetArrayIndex(4108);
            this.picAguarde.TabStop = ArrayIndexHelper.GetArrayIndex(4112) != 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = (DockStyle)ArrayIndexHelper.GetArrayIndex(4116);
            this.pictureBox1.Image = ImageResources.FECHAMENTO;
            this.pictureBox1.Location = new Point(ArrayIndexHelper.GetArrayIndex(4120), ArrayIndexHelper.GetArrayIndex(4124));
            this.pictureBox1.Name = StringTable.LookupName(4332);
            this.pictureBox1.Size = new Size(ArrayIndexHelper.GetArrayIndex(4128), ArrayIndexHelper.GetArrayIndex(4132));
            this.pictureBox1.TabIndex = ArrayIndexHelper.GetArrayIndex(4136);
            this.pictureBox1.TabStop = ArrayIndexHelper.GetArrayIndex(4140) != 0;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = Color.Transparent;
            this.pictureBox2.BackgroundImage = ImageResources.CONSULTA;
            this.pictureBox2.BackgroundImageLayout = (ImageLayout)ArrayIndexHelper.GetArrayIndex(4144);
            this.pictureBox2.Location = new Point(ArrayIndexHelper.GetArrayIndex(4148), ArrayIndexHelper.GetArrayIndex(4152));
            this.pictureBox2.Name = StringTable.LookupName(9893);
            this.pictureBox2.Size = new Size(ArrayIndexHelper.GetArrayIndex(4156), ArrayIndexHelper.GetArrayIndex(4160));
            this.pictureBox2.TabIndex = ArrayIndexHelper.GetArrayIndex(4164);
            this.pictureBox2.TabStop = ArrayIndexHelper.GetArrayIndex(4168) != 0;
            this.pictureBox2.Visible = ArrayIndexHelper.GetArrayIndex(4172) != 0;
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new Font(StringTable.LookupName(7674), ArrayIndexHelper.GetArrayFloat(4176), (FontStyle)ArrayIndexHelper.GetArrayIndex(4180), (GraphicsUnit)ArrayIndexHelper.GetArrayIndex(4184), (byte)ArrayIndexHelper.GetArrayIndex(4188));
            this.labelControl1.Appearance.TextOptions.HAlignment = (DevExpress.Utils.HorzAlignment)ArrayIndexHelper.GetArrayIndex(4192);
            this.labelControl1.AutoSizeMode = (LabelAutoSizeMode)ArrayIndexHelper.GetArrayIndex(4196);
            this.labelControl1.BorderStyle = (DevExpress.XtraEditors.Controls.BorderStyles)ArrayIndexHelper.GetArrayIndex(4200);
            this.labelControl1.Location = new Point(ArrayIndexHelper.GetArrayIndex(4204), ArrayIndexHelper.GetArrayIndex(4208));
            this.labelControl1.Name = StringTable.LookupName(9924);
            this.labelControl1.Size = new Size(ArrayIndexHelper.GetArrayIndex(4212), ArrayIndexHelper.GetArrayIndex(4216));
            this.labelControl1.TabIndex = ArrayIndexHelper.GetArrayIndex(4220);
            this.labelControl1.Text = StringTable.LookupName(9937);
            this.labelControl1.Visible = ArrayIndexHelper.GetArrayIndex(4224) != 0;
            // 
            // lblTitulos
            // 
            this.lblTitulos.AutoSize = ArrayIndexHelper.GetArrayIndex(4228) != 0;
            this.lblTitulos.Font = new Font(StringTable.LookupName(7674), ArrayIndexHelper.GetArrayFloat(4232), (FontStyle)ArrayIndexHelper.GetArrayIndex(4236), (GraphicsUnit)ArrayIndexHelper.GetArrayIndex(4240), (byte)ArrayIndexHelper.GetArrayIndex(4244));
            this.lblTitulos.Location = new Point(ArrayIndexHelper.GetArrayIndex(4248), ArrayIndexHelper.GetArrayIndex(4252));
            this.lblTitulos.Name = StringTable.LookupName(9968);
            this.lblTitulos.Size = new Size(ArrayIndexHelper.GetArrayIndex(4256), ArrayIndexHelper.GetArrayIndex(4260));
            this.lblTitulos.TabIndex = ArrayIndexHelper.GetArrayIndex(4264);
            this.lblTitulos.Text = StringTable.LookupName(9989);
            // 
            // label1
            // 
            this.label1.Location = new Point(ArrayIndexHelper.GetArrayIndex(4268), ArrayIndexHelper.GetArrayIndex(4272));
            this.label1.Name = StringTable.LookupName(9996);
            this.label1.Size = new Size(ArrayIndexHelper.GetArrayIndex(4276), ArrayIndexHelper.GetArrayIndex(4280));
            this.label1.TabIndex = ArrayIndexHelper.GetArrayIndex(4284);
            // 
            // lblNomeCliente
            // 
            this.lblNomeCliente.AutoSize = ArrayIndexHelper.GetArrayIndex(4288) != 0;
            this.lblNomeCliente.Location = new Point(ArrayIndexHelper.GetArrayIndex(4292), ArrayIndexHelper.GetArrayIndex(4296));
            this.lblNomeCliente.Name = StringTable.LookupName(10015);
            this.lblNomeCliente.Size = new Size(ArrayIndexHelper.GetArrayIndex(4300), ArrayIndexHelper.GetArrayIndex(4304));
            this.lblNomeCliente.TabIndex = ArrayIndexHelper.GetArrayIndex(4308);
            // 
            // lblValorInputado
            // 
            this.lblValorInputado.BackColor = Color.White;
            this.lblValorInputado.ForeColor = Color.White;
            this.lblValorInputado.Location = new Point(ArrayIndexHelper.GetArrayIndex(4312), ArrayIndexHelper.GetArrayIndex(4316));
            this.lblValorInputado.Name = StringTable.LookupName(10042);
            this.lblValorInputado.RightToLeft = (RightToLeft)ArrayIndexHelper.GetArrayIndex(4320);
            this.lblValorInputado.Size = new Size(ArrayIndexHelper.GetArrayIndex(4324), ArrayIndexHelper.GetArrayIndex(4328));
            this.lblValorInputado.TabIndex = ArrayIndexHelper.GetArrayIndex(4332);
            // 
            // lblSaldoDebito
            // 
            this.lblSaldoDebito.Location = new Point(ArrayIndexHelper.GetArrayIndex(4336), ArrayIndexHelper.GetArrayIndex(4340));
            this.lblSaldoDebito.Name = StringTable.LookupName(10069);
            this.lblSaldoDebito.RightToLeft = (RightToLeft)ArrayIndexHelper.GetArrayIndex(4344);
            this.lblSaldoDebito.Size = new Size(ArrayIndexHelper.GetArrayIndex(4348), ArrayIndexHelper.GetArrayIndex(4352));
            this.lblSaldoDebito.TabIndex = ArrayIndexHelper.GetArrayIndex(4356);
            // 
            // lblCursor
            // 
            this.lblCursor.Font = new Font(StringTable.LookupName(7674), ArrayIndexHelper.GetArrayFloat(4360), (FontStyle)ArrayIndexHelper.GetArrayIndex(4364), (GraphicsUnit)ArrayIndexHelper.GetArrayIndex(4368), (byte)ArrayIndexHelper.GetArrayIndex(4372));
            this.lblCursor.Location = new Point(ArrayIndexHelper.GetArrayIndex(4376), ArrayIndexHelper.GetArrayIndex(4380));
            this.lblCursor.Name = StringTable.LookupName(10102);
            this.lblCursor.Size = new Size(ArrayIndexHelper.GetArrayIndex(4384), ArrayIndexHelper.GetArrayIndex(4388));
            this.lblCursor.TabIndex = ArrayIndexHelper.GetArrayIndex(4392);
            this.lblCursor.Text = StringTable.LookupName(10121);
            // 
            // ctrlBobina
            // 
            this.ctrlBobina.BackColor = Color.Transparent;
            this.ctrlBobina.Location = new Point(ArrayIndexHelper.GetArrayIndex(4396), ArrayIndexHelper.GetArrayIndex(4400));
            this.ctrlBobina.Name = StringTable.LookupName(10124);
            this.ctrlBobina.Size = new Size(ArrayIndexHelper.GetArrayIndex(4404), ArrayIndexHelper.GetArrayIndex(4408));
            this.ctrlBobina.TabIndex = ArrayIndexHelper.GetArrayIndex(4412);
            // 
            // timer1
            // 
            this.timer1.Enabled = ArrayIndexHelper.GetArrayIndex(4416) != 0;
            this.timer1.Interval = ArrayIndexHelper.GetArrayIndex(4420);
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // lblTotalVenda
            // 
            this.lblTotalVenda.Font = new Font(StringTable.LookupName(7674), ArrayIndexHelper.GetArrayFloat(4424), (FontStyle)ArrayIndexHelper.GetArrayIndex(4428), (GraphicsUnit)ArrayIndexHelper.GetArrayIndex(4432), (byte)ArrayIndexHelper.GetArrayIndex(4436));
            this.lblTotalVenda.Location = new Point(ArrayIndexHelper.GetArrayIndex(4440), ArrayIndexHelper.GetArrayIndex(4444));
            this.lblTotalVenda.Name = StringTable.LookupName(10145);
            this.lblTotalVenda.Size = new Size(ArrayIndexHelper.GetArrayIndex(4448), ArrayIndexHelper.GetArrayIndex(4452));
            this.lblTotalVenda.TabIndex = ArrayIndexHelper.GetArrayIndex(4456);
            this.lblTotalVenda.Text = StringTable.LookupName(9989);
            this.lblTotalVenda.TextAlign = (ContentAlignment)ArrayIndexHelper.GetArrayIndex(4460);
            // 
            // lblDescontoAcrescimo
            // 
            this.lblDescontoAcrescimo.Font = new Font(StringTable.LookupName(7674), ArrayIndexHelper.GetArrayFloat(4464), (FontStyle)ArrayIndexHelper.GetArrayIndex(4468), (GraphicsUnit)ArrayIndexHelper.GetArrayIndex(4472), (byte)ArrayIndexHelper.GetArrayIndex(4476));
            this.lblDescontoAcrescimo.Location = new Point(ArrayIndexHelper.GetArrayIndex(4480), ArrayIndexHelper.GetArrayIndex(4484));
            this.lblDescontoAcrescimo.Name = StringTable.LookupName(10172);
            this.lblDescontoAcrescimo.Size = new Size(ArrayIndexHelper.GetArrayIndex(4488), ArrayIndexHelper.GetArrayIndex(4492));
            this.lblDescontoAcrescimo.TabIndex = ArrayIndexHelper.GetArrayIndex(4496);
            this.lblDescontoAcrescimo.Text = StringTable.LookupName(9989);
            this.lblDescontoAcrescimo.TextAlign = (ContentAlignment)ArrayIndexHelper.GetArrayIndex(4500);
            // 
            // lblRecebido
            // 
            this.lblRecebido.Location = new Point(ArrayIndexHelper.GetArrayIndex(4504), ArrayIndexHelper.GetArrayIndex(4508));
            this.lblRecebido.Name = StringTable.LookupName(10213);
            this.lblRecebido.RightToLeft = (RightToLeft)ArrayIndexHelper.GetArrayIndex(4512);
            this.lblRecebido.Size = new Size(ArrayIndexHelper.GetArrayIndex(4516), ArrayIndexHelper.GetArrayIndex(4520));
            this.lblRecebido.TabIndex = ArrayIndexHelper.GetArrayIndex(4524);
            // 
            // lblTotalPagar
            // 
            this.lblTotalPagar.Location = new Point(ArrayIndexHelper.GetArrayIndex(4528), ArrayIndexHelper.GetArrayIndex(4532));
            this.lblTotalPagar.Name = StringTable.LookupName(10238);
            this.lblTotalPagar.RightToLeft = (RightToLeft)ArrayIndexHelper.GetArrayIndex(4536);
            this.lblTotalPagar.Size = new Size(ArrayIndexHelper.GetArrayIndex(4540), ArrayIndexHelper.GetArrayIndex(4544));
            this.lblTotalPagar.TabIndex = ArrayIndexHelper.GetArrayIndex(4548);
            // 
            // frmFechamentoVenda
            // 
            this.AutoScaleDimensions = new SizeF(ArrayIndexHelper.GetArrayFloat(4552), ArrayIndexHelper.GetArrayFloat(4556));
            this.AutoScaleMode = (AutoScaleMode)ArrayIndexHelper.GetArrayIndex(4560);
            this.ClientSize = new Size(ArrayIndexHelper.GetArrayIndex(4564), ArrayIndexHelper.GetArrayIndex(4568));
            this.Controls.Add(this.lblTotalPagar);
            this.Controls.Add(this.lblRecebido);
            this.Controls.Add(this.lblDescontoAcrescimo);
            this.Controls.Add(this.lblTotalVenda);
            this.Controls.Add(this.lblCursor);
            this.Controls.Add(this.ctrlBobina);
            this.Controls.Add(this.lblSaldoDebito);
            this.Controls.Add(this.lblValorInputado);
            this.Controls.Add(this.lblNomeCliente);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblTitulos);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pnlAguarde);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = (FormBorderStyle)ArrayIndexHelper.GetArrayIndex(4572);
            this.Icon = ((Icon)(resources.GetObject(StringTable.LookupName(3990))));
            this.KeyPreview = ArrayIndexHelper.GetArrayIndex(4576) != 0;
            this.Name = StringTable.LookupName(10269);
            this.StartPosition = (FormStartPosition)ArrayIndexHelper.GetArrayIndex(4580);
            this.Text = StringTable.LookupName(10306);
            this.Shown += new EventHandler(this.FrmFechamentoVendaShown);
            this.KeyDown += new KeyEventHandler(this.FrmFechamentoVendaKeydown);
            this.KeyPress += new KeyPressEventHandler(this.FrmFechamentoVendaKeyPress);
            this.pnlAguarde.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picAguarde)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
