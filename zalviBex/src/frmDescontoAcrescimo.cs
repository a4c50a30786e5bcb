/*
 * Applies a percentage discount or surcharge to the current sale held by frmCaixa.Instancia. The
 * percentage typed in txtAcrescimo is applied to a base total rebuilt from the sale's net,
 * discount and surcharge values, and the labels are refreshed on every edit. Keys handled at form
 * level drive the dialog: F1 switches between discount and surcharge, Enter checks the employee's
 * limit and writes the result into the sale, and Escape cancels. Tipo is the only state the key
 * handler and the display share.
 */
namespace zalviBex
{
    using DevExpress.XtraEditors;
    using zalviBex.Enums;
    using zalviBex.Modelos;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    public class frmDescontoAcrescimo : XtraForm
    {
        private PictureBox pictureBox1;
        private Label label1;
        private Label label2;
        private Label label3;
        private TextEdit txtAcrescimo;
        private GroupControl groupControl1;
        private Label lblPagamento;
        private Label label11;
        private Label label12;
        private Label label13;
        private Label label15;
        private Label label14;
        /// <summary>
        /// Starts as a discount. F1 toggles it, and both ValorPorPorcentagem and the Enter branch
        /// read it to pick the sign.
        /// </summary>
        private DescontoAcrescimoEnum Tipo = DescontoAcrescimoEnum.Desconto;
        private IContainer components = null;

        public frmDescontoAcrescimo()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// This handler runs on Shown and shows the starting type and the base total before
        /// anything is typed.
        /// </summary>
        private void cmdAcrescimo_Click(object sender, EventArgs e)
        {
            // ValorPorPorcentagem runs first only for its sign and caption labels, because the
            // next lines overwrite its amount and payable labels so the dialog opens showing no
            // adjustment.
            this.ValorPorPorcentagem();
            this.label12.Text = this.TotalSemAcrescimoDesconto().ToString("C2");
            this.label11.Text = "R$ 0,00";
            this.lblPagamento.Text = this.label12.Text;
        }

        /// <summary>
        /// Adds every discount and surcharge of the sale back onto its net value, so the
        /// percentage always applies to the same base. For example, a net value of 90 after a
        /// discount of 10 gives a base of 100.
        /// </summary>
        private decimal TotalSemAcrescimoDesconto() => 
            (frmCaixa.Instancia.Venda.ValorLiquido + frmCaixa.Instancia.Venda.ValorDesconto - frmCaixa.Instancia.Venda.ValorAcrescimo);

        private static decimal CalcularPorcentagem(string percentual, decimal total, int casas)
        {
            decimal valor;
            // Any "%" is stripped and the rest is parsed with the current culture. Text that does
            // not parse leaves valor at zero, so an empty or invalid entry yields 0. For example,
            // "10%" on a total of 250 gives 25.00.
            decimal.TryParse((percentual ?? string.Empty).Replace("%", string.Empty).Trim(), out valor);
            return Math.Round(valor / 100M * total, casas);
        }

        private void ValorPorPorcentagem()
        {
            // Each recalculation starts from the rebuilt base rather than the sale's current net
            // value, so toggling with F1 or retyping never stacks on an earlier adjustment.
            decimal total = this.TotalSemAcrescimoDesconto();
            if (this.Tipo == DescontoAcrescimoEnum.Acrescimo)
            {
                this.label15.Text = "+%";
                this.label1.Text = "Acréscimo R$";
                decimal acrescimo = CalcularPorcentagem(this.txtAcrescimo.Text, total, 2);
                this.label11.Text = acrescimo.ToString("N2");
                this.lblPagamento.Text = (total + acrescimo).ToString("N2");
            }
            else
            {
                this.label15.Text = "-%";
                this.label1.Text = "Desconto R$";
                decimal desconto = CalcularPorcentagem(this.txtAcrescimo.Text, total, 2);
                this.label11.Text = desconto.ToString("N2");
                this.lblPagamento.Text = (total - desconto).ToString("N2");
            }
        }

        private void txtAcrescimo_EditValueChanged(object sender, EventArgs e)
        {
            this.ValorPorPorcentagem();
        }

        private void txtAcrescimo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                // Only Tipo changes here. The typed percentage stays and is reapplied with the
                // other sign.
                if (this.Tipo == DescontoAcrescimoEnum.Acrescimo)
                {
                    this.Tipo = DescontoAcrescimoEnum.Desconto;
                }
                else
                {
                    this.Tipo = DescontoAcrescimoEnum.Acrescimo;
                }
                this.ValorPorPorcentagem();
            }
            else if (e.KeyCode == Keys.Enter)
            {
                decimal total = this.TotalSemAcrescimoDesconto();
                decimal valor = CalcularPorcentagem(this.txtAcrescimo.Text, total, 2);
                // A limit of zero or below turns the check off. For example, a limit of 5 on a
                // base of 200 allows 10.00, so entering 8% (16.00) warns. The check runs for
                // surcharges too, and Math.Abs compares magnitudes, so negative percentages are
                // bounded as well.
                if (AppInfo.Funcionario.FUN_LimiteDesconto > decimal.Zero)
                {
                    decimal maximo = AppInfo.Funcionario.FUN_LimiteDesconto;
                    decimal limite = CalcularPorcentagem(maximo.ToString() + "%", total, 2);
                    if (Math.Abs(valor) > Math.Abs(limite))
                    {
                        MessageBox.Show("Desconto máximo permitido: " + (AppInfo.Funcionario.FUN_LimiteDesconto + "%"), "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // Returns without a DialogResult so the dialog stays open for a smaller
                        // value, unless a user allowed to release the routine grants it.
                        if (!zalviBex.Util.PermissaoUtil.SolicitarLiberacao(zalviBex.Util.RotinaConst.LIBERAR_DESCONTO_MAXIMO_EXCEDIDO, valor.ToString("C2")).Aplicar)
                            return;
                    }
                }
                // Only one adjustment is kept on the sale: the other field is zeroed, and the net
                // value is rebuilt from the same base the percentage used.
                if (this.Tipo == DescontoAcrescimoEnum.Acrescimo)
                {
                    frmCaixa.Instancia.Venda.ValorAcrescimo = valor;
                    frmCaixa.Instancia.Venda.ValorDesconto = 0;
                    frmCaixa.Instancia.Venda.ValorLiquido = total + valor;
                }
                else
                {
                    frmCaixa.Instancia.Venda.ValorDesconto = valor;
                    frmCaixa.Instancia.Venda.ValorAcrescimo = 0;
                    frmCaixa.Instancia.Venda.ValorLiquido = total - valor;
                }
                // Setting a DialogResult other than None closes the form when it was shown
                // modally.
                base.DialogResult = DialogResult.OK;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                base.DialogResult = DialogResult.Cancel;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides placing controls, this wires EditValueChanged for live recalculation and Shown
        /// for the initial display. It also wires the form's KeyDown with KeyPreview on, so F1,
        /// Enter and Escape reach the form even while txtAcrescimo has focus.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(frmDescontoAcrescimo));
            this.pictureBox1 = new PictureBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.txtAcrescimo = new TextEdit();
            this.groupControl1 = new GroupControl();
            this.lblPagamento = new Label();
            this.label11 = new Label();
            this.label12 = new Label();
            this.label13 = new Label();
            this.label15 = new Label();
            this.label14 = new Label();
            ((ISupportInitialize) this.pictureBox1).BeginInit();
            ((ISupportInitialize) this.txtAcrescimo.Properties).BeginInit();
            ((ISupportInitialize) this.groupControl1).BeginInit();
            this.groupControl1.SuspendLayout();
            base.SuspendLayout();
            this.pictureBox1.Image = (Image) manager.GetObject("pictureBox1.Image");
            this.pictureBox1.Location = new Point(0x283, 0x1b);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(0x5a, 0x22);
            this.pictureBox1.TabIndex = 20;
            this.pictureBox1.TabStop = false;
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Tahoma", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label1.Location = new Point(13, 0x6b);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x4c, 0x10);
            this.label1.TabIndex = 0;
            this.label1.Text = "Acerscimo %";
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Tahoma", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label2.Location = new Point(0x79, 0x6b);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x22, 0x10);
            this.label2.TabIndex = 1;
            this.label2.Text = "+ %";
            this.label3.AutoSize = true;
            this.label3.Font = new Font("Tahoma", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label3.Location = new Point(13, 0x8c);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x3f, 0x10);
            this.label3.TabIndex = 2;
            this.label3.Text = "Acrescimo R$";
            this.txtAcrescimo.Location = new Point(0x63, 0x69);
            this.txtAcrescimo.Name = "txtAcrescimo";
            this.txtAcrescimo.Properties.Appearance.Font = new Font("Tahoma", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.txtAcrescimo.Properties.Appearance.Options.UseFont = true;
            this.txtAcrescimo.Size = new Size(0x47, 0x1e);
            this.txtAcrescimo.TabIndex = 12;
            this.txtAcrescimo.EditValueChanged += new EventHandler(this.txtAcrescimo_EditValueChanged);
            this.groupControl1.Controls.Add(this.lblPagamento);
            this.groupControl1.Controls.Add(this.label11);
            this.groupControl1.Controls.Add(this.label12);
            this.groupControl1.Controls.Add(this.label13);
            this.groupControl1.Controls.Add(this.label15);
            this.groupControl1.Controls.Add(this.label14);
            this.groupControl1.Location = new Point(3, 0xed);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new Size(0x37b, 0x85);
            this.groupControl1.TabIndex = 0x13;
            this.groupControl1.Text = "Situação anterior";
            this.lblPagamento.AutoSize = true;
            this.lblPagamento.Font = new Font("Tahoma", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblPagamento.Location = new Point(0x2e, 0x29);
            this.lblPagamento.Name = "lblPagamento";
            this.lblPagamento.Size = new Size(0x33, 15);
            this.lblPagamento.TabIndex = 0x18;
            this.lblPagamento.Text = "R$ 99,99";
            this.label11.AutoSize = true;
            this.label11.Font = new Font("Tahoma", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label11.Location = new Point(6, 0x29);
            this.label11.Name = "label11";
            this.label11.Size = new Size(0x25, 0x10);
            this.label11.TabIndex = 0x19;
            this.label11.Text = "R$ 99,99";
            this.label12.AutoSize = true;
            this.label12.Font = new Font("Tahoma", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label12.Location = new Point(0x2e, 60);
            this.label12.Name = "label12";
            this.label12.Size = new Size(0x33, 15);
            this.label12.TabIndex = 0x16;
            this.label12.Text = "R$ 99,99";
            this.label13.AutoSize = true;
            this.label13.Font = new Font("Tahoma", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label13.Location = new Point(6, 60);
            this.label13.Name = "label13";
            this.label13.Size = new Size(0x25, 0x10);
            this.label13.TabIndex = 0x17;
            this.label13.Text = "Total";
            this.label15.AutoSize = true;
            this.label15.Font = new Font("Tahoma", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label15.Location = new Point(0x31f, 0xc2);
            this.label15.Name = "label15";
            this.label15.Size = new Size(0x33, 15);
            this.label15.TabIndex = 0x18;
            this.label15.Text = "R$ 99,99";
            this.label14.AutoSize = true;
            this.label14.Font = new Font("Tahoma", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label14.Location = new Point(0x1df, 0xc2);
            this.label14.Name = "label14";
            this.label14.Size = new Size(0x33, 15);
            this.label14.TabIndex = 0x19;
            this.label14.Text = "R$ 99,99";
            base.AutoScaleDimensions = new SizeF(7f, 16f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x381, 0xe7);
            base.Controls.Add(this.groupControl1);
            base.Controls.Add(this.txtAcrescimo);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.pictureBox1);
            base.FormBorderStyle = FormBorderStyle.None;
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.KeyPreview = true;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmDescontoAcrescimo";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Desconto / Acréscimo";
            base.Shown += new EventHandler(this.cmdAcrescimo_Click);
            base.KeyDown += new KeyEventHandler(this.txtAcrescimo_KeyDown);
            ((ISupportInitialize) this.pictureBox1).EndInit();
            ((ISupportInitialize) this.txtAcrescimo.Properties).EndInit();
            ((ISupportInitialize) this.groupControl1).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
