/*
 * Code-behind for the main menu form: Load fills the info labels from the shared AppInfo state,
 * and each button click or function key leads to the same private handler. Most handlers open a
 * modal dialog and return when it closes. FecharCaixa instead closes the shared frmCaixa, runs the
 * closing dialog and ends the process. EmitirReducaoZ acts only in PAF-ECF fiscal mode.
 */
using System;
using System.Windows.Forms;
using Singletons;
using zalviBex.Enums;

namespace zalviBex
{
    public partial class frmMenuPrincipal : DevExpress.XtraEditors.XtraForm
    {
        public frmMenuPrincipal()
        {
            InitializeComponent();
        }

        private void frmMenuPrincipal_Load(object sender, EventArgs e)
        {
            // Configuracao may be null here and then shows as empty text, but Funcionario and
            // Movimento are read directly, so both must be set before Load runs.
            lb_terminal.Text = AppInfo.Configuracao == null ? "" : AppInfo.Configuracao.Terminal;
            lb_atendente_atual.Text = AppInfo.Funcionario.RazaoSocial;
            DateTime data = AppInfo.Movimento.DataAbertura;
            // The format text from entry 8175 gets the short opening date as argument 0 and the
            // movement Id as argument 1.
            label4.Text = string.Format(StringTable.LookupName(8175), data.ToShortDateString(), AppInfo.Movimento.Id);
        }

        private void FecharCaixa()
        {
            // btnNFe.Enabled works as a guard: once it is cleared after a Yes, any later click or
            // F7 press returns here at once.
            if (!btnNFe.Enabled)
                return;

            if (MessageBox.Show(StringTable.LookupName(11756), StringTable.LookupName(1329), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The button is disabled before DoEvents, so any click or key still queued and
                // handled during DoEvents meets the guard above.
                btnNFe.Enabled = false;
                Application.DoEvents();
                frmCaixa.Instancia.Close();

                frmFechamentoCaixa fechamento = new frmFechamentoCaixa();
                fechamento.ShowDialog();

                // The closing report prints only in PAF-ECF mode, and only after the closing
                // dialog has returned.
                if (AppInfo.Configuracao.ModoTrabalhoFiscal == ModoTrabalhoFiscalEnum.PAFECF)
                    RelatorioFechamento.Imprimir(AppInfo.Movimento);

                MessageBox.Show(StringTable.LookupName(11841), StringTable.LookupName(11908), MessageBoxButtons.OK, MessageBoxIcon.Information);
                // The process ends once the final message is acknowledged, so the menu never goes
                // back to normal use after a close.
                Environment.Exit(0);
            }
        }

        private void AbrirSuprimento()
        {
            frmSuprimento suprimento = new frmSuprimento();
            suprimento.ShowDialog();
        }

        private void AbrirSangria()
        {
            frmSangria sangria = new frmSangria();
            sangria.ShowDialog();
        }

        private void AbrirSincronizacao()
        {
            // Only an Offline status blocks the dialog; any other status opens it.
            if (Sincronizador.VerificarConexao() == StatusConexao.Offline)
            {
                MessageBox.Show(StringTable.LookupName(11921), StringTable.LookupName(1922), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                frmSincronizacao sincronizacao = new frmSincronizacao();
                sincronizacao.ShowDialog();
            }
        }

        private void AbrirRelatorios()
        {
            frmRelatorios relatorios = new frmRelatorios();
            relatorios.ShowDialog();
        }

        private void EmitirReducaoZ()
        {
            // In any other fiscal mode this method does nothing.
            if (AppInfo.Configuracao.ModoTrabalhoFiscal == ModoTrabalhoFiscalEnum.PAFECF)
            {
                EmissorECF emissor = frmCaixa.Instancia.Emissor as EmissorECF;
                DialogResult resultado;
                // The pending flag only picks which confirmation text is shown; a Yes to either
                // one runs the same ReducaoZ call.
                if (emissor.ReducaoZPendente)
                    resultado = MessageBox.Show(StringTable.LookupName(12237), StringTable.LookupName(1329), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                else
                    resultado = MessageBox.Show(StringTable.LookupName(12443), StringTable.LookupName(1329), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (resultado == DialogResult.Yes)
                {
                    emissor.ReducaoZ();
                    MessageBox.Show(StringTable.LookupName(12504));
                }
            }
        }

        private void btnNFe_Click(object sender, EventArgs e)
        {
            FecharCaixa();
        }

        private void btnSuprimento_Click(object sender, EventArgs e)
        {
            AbrirSuprimento();
        }

        private void btnSangria_Click(object sender, EventArgs e)
        {
            AbrirSangria();
        }

        private void btnSincronizacao_Click(object sender, EventArgs e)
        {
            AbrirSincronizacao();
        }

        private void frmMenuPrincipal_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void frmMenuPrincipal_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set, so these keys reach the form even when a button has focus.
            // Setting DialogResult to Cancel closes the form if it was shown with ShowDialog.
            if (e.KeyCode == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
            }
            else if (e.KeyCode == Keys.F7)
            {
                FecharCaixa();
            }
            else if (e.KeyCode == Keys.F6)
            {
                AbrirSuprimento();
            }
            else if (e.KeyCode == Keys.F8)
            {
                AbrirSangria();
            }
            else if (e.KeyCode == Keys.F10)
            {
                AbrirSincronizacao();
            }
            else if (e.KeyCode == Keys.F9)
            {
                EmitirReducaoZ();
            }
            else if (e.KeyCode == Keys.F11)
            {
                AbrirRelatorios();
            }
        }

        private void btnRetaguarda_Click(object sender, EventArgs e)
        {
            // This button runs the same Reduction Z path as the F9 key.
            EmitirReducaoZ();
        }

        private void btnRelatorios_Click(object sender, EventArgs e)
        {
            AbrirRelatorios();
        }
    }
}
