/*
 * Shows the open cash movement's totals per payment type and lets the operator close it. Load
 * reads AppInfo.Movimento and asks frmCaixa.Instancia for the per-payment totals. F5 and the close
 * button both go through Fechar, which closes the movement and prints the report before the form
 * returns OK. Esc and the cancel button return Cancel without calling anything.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using zalviBex.Modelos;
using zalviBex.Util;

namespace zalviBex
{
    /// <summary>
    /// Fechamento do caixa: mostra o apurado do movimento aberto por forma de pagamento, com
    /// suprimentos e sangrias (frmCaixa.RetornarMovimentacaoTitulo). F5 fecha o movimento
    /// (frmCaixa.FinalizarCaixa) e mostra o relatório de movimentação; Esc sai sem fechar.
    /// </summary>
    public class frmFechamentoCaixa : XtraForm
    {
        private Label lbMovimento;
        private ListView lvApurado;
        private ColumnHeader colDescricao;
        private ColumnHeader colEntrada;
        private ColumnHeader colSaida;
        private Label lbSaldo;
        private SimpleButton btFechar;
        private SimpleButton btCancelar;

        public frmFechamentoCaixa()
        {
            InitializeComponent();
        }

        private void frmFechamentoCaixa_Load(object sender, EventArgs e)
        {
            // Expects an open movement here: a null AppInfo.Movimento throws on the line below.
            Movimento movimento = AppInfo.Movimento;
            lbMovimento.Text = string.Format("Movimento Nº {0} aberto em {1:dd/MM/yyyy} às {2} por {3}", movimento.Id,
                movimento.DataAbertura, movimento.HoraAbertura, movimento.Funcionario == null ? "" : movimento.Funcionario.RazaoSocial);

            // The list is null when the query fails; the totals then stay at zero.
            IList<MovimentoTitulo> apurado = frmCaixa.Instancia.RetornarMovimentacaoTitulo() ?? new List<MovimentoTitulo>();
            decimal saldo = 0;
            foreach (MovimentoTitulo item in apurado)
            {
                lvApurado.Items.Add(new ListViewItem(new[] { item.DescTitulo, item.ValorEntrada.ToString("n2"), item.ValorSaida.ToString("n2") }));
                // Balance is entries minus exits summed over all rows, e.g. rows 150.00/20.00 and
                // 30.00/0.00 give 160.00.
                saldo += item.ValorEntrada - item.ValorSaida;
            }
            lbSaldo.Text = "Saldo: " + saldo.ToString("n2");
        }

        private void Fechar()
        {
            // The disabled button doubles as a guard, so repeated F5 presses or clicks during
            // closing do nothing; it is re-enabled only on failure so the operator can retry.
            if (!btFechar.Enabled)
                return;
            btFechar.Enabled = false;

            try
            {
                frmCaixa.Instancia.FinalizarCaixa();
            }
            catch (Exception ex)
            {
                AppInfo.Log.Error("Erro ao fechar o caixa: " + ex);
                MessageBox.Show("Não foi possível fechar o caixa.\r\n" + ex.Message, "Fechamento de caixa", MessageBoxButtons.OK, MessageBoxIcon.Error);
                btFechar.Enabled = true;
                return;
            }

            // The report prints only after FinalizarCaixa succeeded; setting DialogResult then
            // closes the modal form.
            RelatorioUtil.ImprimirMovimentacao(AppInfo.Movimento);
            DialogResult = DialogResult.OK;
        }

        private void btFechar_Click(object sender, EventArgs e)
        {
            Fechar();
        }

        private void frmFechamentoCaixa_KeyDown(object sender, KeyEventArgs e)
        {
            // These keys reach the form first because KeyPreview is set in InitializeComponent.
            if (e.KeyCode == Keys.Escape)
                DialogResult = DialogResult.Cancel;
            else if (e.KeyCode == Keys.F5)
                Fechar();
        }

        private void InitializeComponent()
        {
            this.lbMovimento = new Label();
            this.lvApurado = new ListView();
            this.colDescricao = new ColumnHeader();
            this.colEntrada = new ColumnHeader();
            this.colSaida = new ColumnHeader();
            this.lbSaldo = new Label();
            this.btFechar = new SimpleButton();
            this.btCancelar = new SimpleButton();
            this.SuspendLayout();
            // 
            // lbMovimento
            // 
            this.lbMovimento.AutoSize = true;
            this.lbMovimento.Location = new System.Drawing.Point(12, 12);
            this.lbMovimento.Name = "lbMovimento";
            // 
            // lvApurado
            // 
            this.colDescricao.Text = "Forma de pagamento";
            this.colDescricao.Width = 200;
            this.colEntrada.Text = "Entradas";
            this.colEntrada.TextAlign = HorizontalAlignment.Right;
            this.colEntrada.Width = 100;
            this.colSaida.Text = "Saídas";
            this.colSaida.TextAlign = HorizontalAlignment.Right;
            this.colSaida.Width = 100;
            this.lvApurado.Columns.AddRange(new[] { this.colDescricao, this.colEntrada, this.colSaida });
            this.lvApurado.FullRowSelect = true;
            this.lvApurado.Location = new System.Drawing.Point(12, 36);
            this.lvApurado.Name = "lvApurado";
            this.lvApurado.Size = new System.Drawing.Size(420, 200);
            this.lvApurado.TabIndex = 0;
            this.lvApurado.View = View.Details;
            // 
            // lbSaldo
            // 
            this.lbSaldo.AutoSize = true;
            this.lbSaldo.Location = new System.Drawing.Point(12, 246);
            this.lbSaldo.Name = "lbSaldo";
            // 
            // btFechar
            // 
            this.btFechar.Location = new System.Drawing.Point(222, 270);
            this.btFechar.Name = "btFechar";
            this.btFechar.Size = new System.Drawing.Size(110, 28);
            this.btFechar.TabIndex = 1;
            this.btFechar.Text = "F5 Fechar caixa";
            this.btFechar.Click += new EventHandler(this.btFechar_Click);
            // 
            // btCancelar
            // 
            this.btCancelar.DialogResult = DialogResult.Cancel;
            this.btCancelar.Location = new System.Drawing.Point(338, 270);
            this.btCancelar.Name = "btCancelar";
            this.btCancelar.Size = new System.Drawing.Size(94, 28);
            this.btCancelar.TabIndex = 2;
            this.btCancelar.Text = "Esc Cancelar";
            // 
            // frmFechamentoCaixa
            // 
            this.CancelButton = this.btCancelar;
            this.ClientSize = new System.Drawing.Size(444, 310);
            this.Controls.Add(this.lbMovimento);
            this.Controls.Add(this.lvApurado);
            this.Controls.Add(this.lbSaldo);
            this.Controls.Add(this.btFechar);
            this.Controls.Add(this.btCancelar);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFechamentoCaixa";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Fechamento de caixa";
            this.Load += new EventHandler(this.frmFechamentoCaixa_Load);
            this.KeyDown += new KeyEventHandler(this.frmFechamentoCaixa_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
