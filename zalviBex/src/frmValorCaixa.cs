using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using zalviBex.Util;

namespace zalviBex
{
    /// <summary>
    /// Lançamento de dinheiro no caixa: valor e histórico, gravados no movimento aberto pela
    /// operação que a tela recebe (sangria ou suprimento). F5 confirma, Esc cancela.
    /// </summary>
    public class frmValorCaixa : XtraForm
    {
        private Label lbValor;
        protected TextEdit txtValor;
        private Label lbHistorico;
        protected TextEdit txtHistorico;
        private SimpleButton btConfirmar;
        private SimpleButton btCancelar;
        private readonly string mensagemValor;
        private readonly Action<string, decimal> gravar;

        protected frmValorCaixa(string titulo, string mensagemValor, Action<string, decimal> gravar)
        {
            InitializeComponent();
            Text = titulo;
            this.mensagemValor = mensagemValor;
            this.gravar = gravar;
        }

        private void Confirmar()
        {
            // The "as" cast yields null when EditValue is empty or not a decimal, so that case is
            // refused below like a zero amount.
            decimal? valor = txtValor.EditValue as decimal?;
            // An empty or non-positive amount is refused and the amount field takes the focus.
            if (valor == null || valor <= 0)
            {
                MessageBox.Show(mensagemValor, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtValor.Focus();
                return;
            }

            // gravar runs before DialogResult is set. If it throws, the form stays open and OK is
            // never returned.
            gravar(txtHistorico.Text, valor.Value);
            DialogResult = DialogResult.OK;
        }

        private void btConfirmar_Click(object sender, EventArgs e)
        {
            Confirmar();
        }

        private void frmValorCaixa_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview lets Esc and F5 reach this handler even when a text box has focus.
            if (e.KeyCode == Keys.Escape)
                DialogResult = DialogResult.Cancel;
            else if (e.KeyCode == Keys.F5)
                Confirmar();
        }

        private void InitializeComponent()
        {
            this.lbValor = new Label();
            this.txtValor = new TextEdit();
            this.lbHistorico = new Label();
            this.txtHistorico = new TextEdit();
            this.btConfirmar = new SimpleButton();
            this.btCancelar = new SimpleButton();
            this.SuspendLayout();
            // 
            // lbValor
            // 
            this.lbValor.AutoSize = true;
            this.lbValor.Location = new System.Drawing.Point(12, 15);
            this.lbValor.Text = "Valor:";
            // 
            // txtValor
            // 
            this.txtValor.Location = new System.Drawing.Point(90, 12);
            this.txtValor.Name = "txtValor";
            this.txtValor.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txtValor.Properties.DisplayFormat.FormatString = "n2";
            this.txtValor.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtValor.Size = new System.Drawing.Size(120, 20);
            this.txtValor.TabIndex = 0;
            this.txtValor.EnterMoveNextControl = true;
            // 
            // lbHistorico
            // 
            this.lbHistorico.AutoSize = true;
            this.lbHistorico.Location = new System.Drawing.Point(12, 45);
            this.lbHistorico.Text = "Histórico:";
            // 
            // txtHistorico
            // 
            this.txtHistorico.Location = new System.Drawing.Point(90, 42);
            this.txtHistorico.Name = "txtHistorico";
            this.txtHistorico.Size = new System.Drawing.Size(250, 20);
            this.txtHistorico.TabIndex = 1;
            // 
            // btConfirmar
            // 
            this.btConfirmar.Location = new System.Drawing.Point(150, 80);
            this.btConfirmar.Name = "btConfirmar";
            this.btConfirmar.Size = new System.Drawing.Size(95, 28);
            this.btConfirmar.TabIndex = 2;
            this.btConfirmar.Text = "F5 Confirmar";
            this.btConfirmar.Click += new EventHandler(this.btConfirmar_Click);
            // 
            // btCancelar
            // 
            this.btCancelar.DialogResult = DialogResult.Cancel;
            this.btCancelar.Location = new System.Drawing.Point(250, 80);
            this.btCancelar.Name = "btCancelar";
            this.btCancelar.Size = new System.Drawing.Size(90, 28);
            this.btCancelar.TabIndex = 3;
            this.btCancelar.Text = "Esc Cancelar";
            // 
            // frmValorCaixa
            // 
            this.CancelButton = this.btCancelar;
            this.ClientSize = new System.Drawing.Size(354, 120);
            this.Controls.Add(this.lbValor);
            this.Controls.Add(this.txtValor);
            this.Controls.Add(this.lbHistorico);
            this.Controls.Add(this.txtHistorico);
            this.Controls.Add(this.btConfirmar);
            this.Controls.Add(this.btCancelar);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmValorCaixa";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.KeyDown += new KeyEventHandler(this.frmValorCaixa_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
