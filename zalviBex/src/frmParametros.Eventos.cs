/*
 * Event handlers for the parameters form: help dialogs about license keys, a confirmation prompt
 * for testing, SAT-dependent enabling of the document model combo, port reloading, and an ECF
 * communication test. The test checks the model, port and speed fields, stops the socket helper,
 * configures a fresh ACBr ECF from the form values, opens and closes it, and disposes it. The
 * socket helper is restarted on both the success and error paths before the result is shown.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace zalviBex
{
    public partial class frmParametros : XtraForm
    {
        /// <summary>
        /// Builds the key-format help by appending lines to one string and shows it with only an OK
        /// button.
        /// </summary>
        private void ShowValidationWarning(object sender, EventArgs e)
        {
            var messageBoxText = "INCLUI LICENÇA - Informa a chave de licença\n" +
                                 "CYBEVIA para liberar a utilização do ACBr";

            messageBoxText += "\n\nExemplo:";
            messageBoxText += "\n?   s - nome e razão social, e-mail";
            messageBoxText += "\n?   1 - fixa e móvel";
            messageBoxText += "\n?   ? - C1456C01518C123C1234C1C123C1234C123C12C123";

            var resultado = MessageBox.Show(messageBoxText, "CYBEVIA", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// MFe variant of the license help, stating that its keys do not work for the ECF.
        /// </summary>
        private void ShowHelpMessage(object sender, EventArgs e)
        {
            var messageBoxText = "INCLUI LICENÇA (MFe)- Informa a chave de licença\n" +
                                 "CYBEVIA para liberar a utilização do ACBr-MFe";

            messageBoxText += "\n\nObs.";
            messageBoxText += "\n?   Chaves do MFe não são compatíveis com ACBr (ECF)";

            MessageBox.Show(messageBoxText, "CYBEVIA", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void HandleFormLoad(object sender, EventArgs e)
        {
        }

        private void HandleFormShown(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// On a form shown with ShowDialog, setting DialogResult closes it and hands Cancel back to
        /// the caller.
        /// </summary>
        private void OnCancelClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Yes/No prompt before a communication test, advising No for physical printers.
        /// </summary>
        private void ShowChecklistMessage()
        {
            var messageBoxText = "Este teste irá testar as configurações do ACBR.\n";
            messageBoxText += "       A impressora não imprimirá nada ou will print nada!\n";
            messageBoxText += "\n";
            messageBoxText += "Clique e insista NÃO / No\n";
            messageBoxText += "para física impressoras!\n";
            messageBoxText += "\n";
            messageBoxText += "Deseja testar?\n\n";

            MessageBox.Show(messageBoxText,
                "ACBr: teste de comunicação ", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        private void OnChecklistClick(object sender, EventArgs e)
        {
            ShowChecklistMessage();
        }

        private void chkSAT_CheckedChanged(object sender, EventArgs e)
        {
            // The document model combo is usable only while the SAT box is checked.
            cmbModeloDF.Enabled = chkSAT.Checked;
        }

        private void btnPortas_Click(object sender, EventArgs e)
        {
            CarregarPortas();
        }

        private void btnTestar_Click(object sender, EventArgs e)
        {
            try
            {
                ACBrFramework.ECF.ModeloECF modeloEcf;

                // TryParse accepts a ModeloECF member name (case-sensitive) or a numeric value;
                // any other text raises the update-model error.
                if (!Enum.TryParse(cmbModeloImpressora.Text, out modeloEcf))
                {
                    throw new Exception("Atualize o modelo da impressora!");
                }

                // This check and the next throw before the socket helper is stopped, so the
                // catch's SocketInit still runs for them.
                if (String.IsNullOrWhiteSpace(comboBoxPort.Text))
                    throw new Exception("Porta hardware não informada!");

                if (String.IsNullOrWhiteSpace(cmbVelocidadeImpressora.Text))
                    throw new Exception("Porta software não informada!");

                // Stopped only for the duration of the test; both the success path and the catch
                // restart it.
                AcbrSocketHelper.SocketStop("Teste de comunicação ECF");

                ACBrFramework.ECF.ACBrECF acBrEcf = ACBrHelper.CriarECF();

                try
                {
                    acBrEcf.Modelo = modeloEcf;
                    acBrEcf.Device.Porta = comboBoxPort.Text;
                    // Convert.ToInt32 throws on non-numeric text, which surfaces as an ERRO dialog
                    // through the outer catch.
                    acBrEcf.Device.Baud = Convert.ToInt32(cmbVelocidadeImpressora.Text);
                    // A blank timeout box falls back to 3; for example, "10" gives 10 and an empty
                    // box gives 3.
                    acBrEcf.Device.TimeOut = (!String.IsNullOrWhiteSpace(txtTimeoutImpressora.Text) ? Convert.ToInt32(txtTimeoutImpressora.Text) : 3);

                    // Opening then immediately closing the device is the whole test; any failure
                    // throws out of this block.
                    acBrEcf.Ativar();
                    acBrEcf.Desativar();
                }
                finally
                {
                    // The finally block disposes the ECF even when Ativar throws, before the
                    // exception reaches the outer catch.
                    if (acBrEcf != null)
                    {
                        acBrEcf.Dispose();
                    }
                }

                AcbrSocketHelper.SocketInit();

                MessageBox.Show("Comunicação com a impressora fiscal OK.", "ACBr: teste de comunicação ", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // Restarts the socket helper whether the failure came from validation or from the
                // device.
                AcbrSocketHelper.SocketInit();

                MessageBox.Show("ERRO: " + ex.Message, "ACBr: teste de comunicação ", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit dispose, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
