/*
 * Lets the user pick an active customer from the local database without a text box: keystrokes
 * caught at form level are appended to the txtBusca label, and Enter runs an NHibernate query
 * whose results fill the grid. Moving through the grid copies the focused customer's name,
 * CPF/CNPJ and e-mail into the labels. Pressing Enter on the grid, then confirming, stores the row
 * in ClienteSelecionado and closes the form with OK. Escape clears the search first and cancels
 * only when it is already empty.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using zalviBex.Modelos;
using NHibernate;
using NHibernate.Criterion;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using zalviBex.Util;

namespace zalviBex
{
    public partial class frmClientes : XtraForm
    {
        /// <summary>
        /// SE TIVER ALGO PREENCHIDO, APÓS QUE O RESULTADO DO XTRAFORM RETORNA OK, ESTE SERÁ O CLIENTE FINAL
        /// </summary>
        public Correntista ClienteSelecionado = null;

        public frmClientes()
        {
            InitializeComponent();
            CarregarLayout();

            txtBusca.Text = "";
            // Focus starts away from the grid, so the first Enter runs a search instead of trying
            // to import a row.
            ActiveControl = lblNome;
            lblNome.ResetText();
            lblCpfCnpj.ResetText();
            lblEmail.ResetText();
            txtBusca.ResetText();
        }
        private void TornarTransparente(Control controle)
        {
            // The label is reparented onto the picture box so a transparent background shows the
            // image behind it; its Location is then measured from the picture box.
            controle.Parent = picCaminhoImagem;
            controle.BackColor = System.Drawing.Color.Transparent;
        }
        public void CarregarLayout()
        {
            // Image.FromFile throws if the configured image path is missing.
            picCaminhoImagem.Image = System.Drawing.Image.FromFile(Info.Layout.ImagemConsultaCliente);
            Size = new System.Drawing.Size(Info.Layout.ResolucaoW, Info.Layout.ResolucaoH);

            // Per-control settings are looked up by this form's Name and applied before the labels
            // are moved onto the picture box.
            PdvLayout.AplicarConfiguracaoControle(Name, txtBusca);
            PdvLayout.AplicarConfiguracaoControle(Name, lblNome);
            PdvLayout.AplicarConfiguracaoControle(Name, lblEmail);
            PdvLayout.AplicarConfiguracaoControle(Name, lblCpfCnpj);
            PdvLayout.AplicarConfiguracaoControle(Name, grdDados);

            TornarTransparente(lblEmail);
            TornarTransparente(txtBusca);
            TornarTransparente(lblNome);
            TornarTransparente(lblCpfCnpj);
        }

        #region [ Eventos da Grade ]
            private void grdViewDados_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
            {
                Correntista u = (Correntista)grdViewDados.GetRow(e.FocusedRowHandle);
                // GetRow can return null, for example while DataSource is being reset, so the
                // labels keep their last values.
                if (u != null)
                {
                    lblNome.Text = u.RazaoSocial;
                    lblCpfCnpj.Text = u.CPF_CNPJ;
                    lblEmail.Text = u.Email;
                }
            }
        #endregion
        #region [ Eventos do Controle ]
            private void frmClientes_KeyDown(object sender, KeyEventArgs e)
            {
                if (e.KeyValue == (int)Keys.Escape)
                {
                    // Escape works in two steps: the first press clears the search, a second press
                    // cancels the form.
                    if (!string.IsNullOrEmpty(txtBusca.Text))
                        txtBusca.ResetText();
                    else
                        DialogResult = DialogResult.Cancel;
                }
                else
                    if (e.KeyValue == (int)Keys.Enter)
                    {
                        if (ActiveControl != grdDados)
                            BuscarClientes();
                        else
                            if (grdViewDados.RowCount > 0)
                            {
                                // The first selected row is taken; with the grid read-only this is
                                // the row the user has moved to.
                                Correntista u = (Correntista)grdViewDados.GetRow(grdViewDados.GetSelectedRows()[0]);
                                if (MessageBox.Show(
                                    string.Format("C.O.D. {0}\r\nImportar o cliente {1} ?", u.Id, u.RazaoSocial), "S.I.N.C.O", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                                {
                                    ClienteSelecionado = u;
                                    DialogResult = DialogResult.OK;
                                }
                            }
                    }
            }
            public void BuscarClientes()
            {
                ISession localSession = AppInfo.ConexaoLocal.Factory.OpenSession();
                ICriteria criteria = localSession.CreateCriteria<Correntista>();

                string busca = txtBusca.Text;
                int codigo = 0;

                ICriterion buscaNomeEmail = Restrictions.Or(
                    Restrictions.Like("RazaoSocial", busca, MatchMode.Anywhere),
                    Restrictions.Like("Email", busca, MatchMode.Anywhere));

                // A numeric search such as "123" matches names or e-mails containing "123" or the
                // customer with Id 123; "ANA" is matched only against name and e-mail.
                if (int.TryParse(busca, out codigo))
                    criteria.Add(Restrictions.Or(buscaNomeEmail,
                        Restrictions.Eq("Id", codigo)));
                else
                    criteria.Add(buscaNomeEmail);

                // Only customers whose Inativo is false are listed, so inactive ones can never be
                // picked.
                criteria.Add(Restrictions.Eq("Inativo", false));

                // The grid is cleared before querying so an empty result leaves no stale rows.
                grdDados.DataSource = null;
                IList<Correntista> lstClientes = criteria.List<Correntista>();
                if (lstClientes.Count == 0)
                {
                    MessageBox.Show("Nenhum cliente correspondente a pesquisa informada foi encontrado!");
                    // Focus returns to the search so the next Enter searches again.
                    ActiveControl = txtBusca;
                }
                else
                {
                    grdDados.DataSource = lstClientes;
                    // Moving focus to the grid makes the next Enter import the selected row.
                    grdDados.Focus();
                }
            }
        #endregion

        private void frmClientes_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Typing feeds a Label, so editing happens here: backspace drops the last character
            // and does nothing on empty text.
            if (e.KeyChar == '\b')
            {
                if (!string.IsNullOrEmpty(txtBusca.Text))
                    txtBusca.Text = txtBusca.Text.Substring(0, txtBusca.Text.Length - 1);

                ActiveControl = txtBusca;
            }
            else
                if (char.IsLetterOrDigit(e.KeyChar) || e.KeyChar == ' ')
                {
                    // Letters are uppercased as they arrive, so typing "jo" gives "JO".
                    txtBusca.Text = txtBusca.Text + e.KeyChar.ToString().ToUpper();
                    ActiveControl = txtBusca;
                }
        }
    }
}
