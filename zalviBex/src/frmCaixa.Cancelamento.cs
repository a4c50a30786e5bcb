/*
 * Holds the cash-register form's sale-ending and input logic: cancelling the sale in progress,
 * cancelling the last stored sale, closing a finished sale, a product search driven by typed keys,
 * and the clock and cursor timers. These methods share the form's NHibernate session, the emitter,
 * the current Venda and statusPdv. Each path that ends a sale sets Venda to null and statusPdv to
 * Livre before it calls AtualizaStatusCaixa. The search term is the text of labelControl:
 * ProcessCodeKey builds it one key at a time, LoadProducts fills itemsGrid from it, and
 * AddSelectedProduct sells the focused row.
 */
#region

using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using zalviBex.Enums;
using zalviBex.Modelos;
using NHibernate;
using NHibernate.Criterion;
using Singletons;

#endregion

namespace zalviBex
{
    public partial class frmCaixa : XtraForm
    {

        private void LoadProducts()
        {
            // Blank text empties the grid. Otherwise a separate short-lived session from the local
            // factory runs a Like match anywhere in the value, with one lookup string replaced by
            // another in the text first, and List materialises the rows before that session is
            // disposed.
            if (string.IsNullOrWhiteSpace(labelControl.Text))
                itemsGrid.DataSource = null;
            else
                using (ISession sessao = AppInfo.ConexaoLocal.Factory.OpenSession())
                    itemsGrid.DataSource = sessao
                                                .CreateCriteria<Produto>()
                                                .Add(Restrictions.Like(StringTable.LookupName(6786),
                                                    labelControl.Text.Replace(StringTable.LookupName(36817), StringTable.LookupName(1552)),
                                                    MatchMode.Anywhere))
                                                .List<Produto>();
        }

        public void CancelarVenda()
        {
            // The emitter is told first, and only then is the status changed and flushed through
            // the form's shared session.
            emissor.CancelarVenda();
            Venda.Status = StatusVendaEnum.Cancelada;
            session.Flush();
            AtualizarPDVBobina(false);
            AtualizarUltimaVendaPDV();
            AtualizarInformacoesPDV();
            receiptRollControl.Limpar();
            totalLabel.Text = StringTable.LookupName(9002);
            labelControl.Text = "";
            // Venda and statusPdv are reset before AtualizaStatusCaixa so that it sees the
            // register as free.
            Venda = null;
            statusPdv = StatusPDVEnum.Livre;            
            AtualizaStatusCaixa();
        }

        public void AbrirFechamentoVenda()
        {
            // The finished sale leaves the screen only when the closing dialog returns OK, and its
            // change stays shown. The dialog is disposed either way.
            using (frmFechamentoVenda frmFechamentoVenda = new frmFechamentoVenda())
                if (frmFechamentoVenda.ShowDialog() == DialogResult.OK)
                {
                    // The change is read here because LimparDadosVenda sets Venda to null.
                    decimal troco = Venda.Troco;
                    LimparDadosVenda();
                    lblTroco.Text = troco.ToString("C2");
                }
        }

        public void LimparDadosVenda()
        {
            bobina.LimparBobina();
            receiptRollControl.Limpar();
            LimparCampos();
            Venda = null;
            AtualizarUltimaVendaPDV();
            statusPdv = StatusPDVEnum.Livre;
            AtualizaStatusCaixa();
            // The label is filled last, after LimparCampos, so the text it sets is what stays on
            // screen.
            labelControl.Text = StringTable.LookupName(36820);
        }

        public void CancelarUltimaVenda(bool exibirMensagens = true)
        {
            try
            {
                // The result of a SQL function over the maximum of a property and a zero constant
                // is taken as the id of the last sale.
                int vendaAtual = session.CreateCriteria<Venda>()
                                   .SetProjection(Projections.SqlFunction(StringTable.LookupName(5888), NHibernateUtil.Int32,
                                       Projections.Max(StringTable.LookupName(4203)), Projections.Constant(decimal.Zero)))
                                   .FutureValue<int>().Value;
                // A result of 0 means no sale was found. The exception thrown here is reported by
                // the outer catch as a warning.
                if (vendaAtual == 0)
                {
                    throw new Exception(StringTable.LookupName(36843));
                    
                }
                Venda venda = session.CreateCriteria<Venda>()
                                .Add(Restrictions.IdEq(vendaAtual))
                                .UniqueResult<Venda>();
                // A sale that is already cancelled is refused in the same way, before any prompt
                // is shown.
                if (venda.Status == StatusVendaEnum.Cancelada)
                    throw new Exception(StringTable.LookupName(36900));
                
                // With exibirMensagens false, the confirmation and the final notice are both
                // skipped.
                if (!exibirMensagens ||
                    MessageBox.Show(string.Format(StringTable.LookupName(36967), vendaAtual), StringTable.LookupName(1329), MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The emitter cancels before the transaction opens, so a failed commit rolls
                    // back only the database changes.
                    emissor.CancelarUltimaVenda(venda);
                    ITransaction transacao = session.BeginTransaction();
                    try
                    {
                        venda.Status = StatusVendaEnum.Cancelada;
                        venda.SincronizadoCancelamento = false;
                        session.Update(venda);
                        transacao.Commit();
                    }
                    catch (Exception ex)
                    {
                        if (transacao.IsActive)
                            transacao.Rollback();

                        string observacao;
                        // The inner exception is shown when there is one, because it usually
                        // carries the database error.
                        if (ex.InnerException != null) observacao = ex.InnerException.ToString();
                        else observacao = ex.ToString();
                        MessageBox.Show(observacao, StringTable.LookupName(1329), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    // The last-sale display is refreshed whether or not the commit succeeded.
                    AtualizarUltimaVendaPDV();
                    if (exibirMensagens)
                    {
                        MessageBox.Show(StringTable.LookupName(37079));
                    }
                }

            }
            catch (Exception ex)
            {
                // This handler also catches failures from the queries, from the emitter and from
                // the guard exceptions above.
                AtualizarUltimaVendaPDV();
                MessageBox.Show(ex.ToString(), StringTable.LookupName(1329), MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
        }

        #region Eventos

        private void OnTimerTick(object sender, EventArgs e)
        {
            UpdateDateTime();
        }

        private void UpdateDateTime()
        {
            // Date and time come from two separate reads of DateTime.Now.
            lblData.Text = DateTime.Now.ToShortDateString();
            lblHora.Text = DateTime.Now.ToLongTimeString();
        }

        private void OnFormLoad(object sender, EventArgs e)
        {
            AtualizarInformacoesPDV();
            UpdateDateTime();
            // DoEvents lets pending paint messages run, so the information and the clock appear
            // before the layout loads.
            Application.DoEvents();
            CarregarLayoutCaixa();
        }

        private void OnPlaceholderEvent(object sender, EventArgs e)
        {

        }

        private void timerCursor_Tick(object sender, EventArgs e)
        {
            // While the grid is shown the cursor stays hidden. Otherwise each tick toggles it so
            // that it blinks, and nothing happens while the form itself is hidden.
            if (Visible)
            {
                if (itemsGrid.Visible)
                    lblCursor.Visible = false;
                else
                    lblCursor.Visible = !lblCursor.Visible;
            }
        }

        private void frmCaixa_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter moves focus to the search grid only when the grid is shown but not yet
            // focused.
            if ((e.KeyCode == Keys.Enter) && (itemsGrid.Visible) && (!itemsGrid.Focused))
            {
                itemsGrid.Focus();
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams param = base.CreateParams;
                // 0x02000000 is the Win32 WS_EX_COMPOSITED extended style, which paints the form
                // and its children double-buffered to reduce flicker.
                param.ExStyle |= 0x02000000;
                return param;
            }
        }

        private void AddSelectedProduct()
        {
            // A product is sold only when the grid has rows and the focused row is a Produto. The
            // grid is hidden first, and the product id is passed as text with two zero values.
            if (itemsView.RowCount > 0)
            {
                Produto produto = itemsView.GetFocusedRow() as Produto;
                if (produto != null)
                {
                    itemsGrid.Visible = false;
                    VenderItem(produto.Id.ToString(), decimal.Zero, decimal.Zero);
                }
            }
        }

        #endregion


        #region "Leitor de código de barras"

        private void ProcessCodeKey(char tecla)
        {
            // The first key after the grid was hidden starts a new term. Typing "a" and then "b"
            // searches for "AB", because each key is uppercased and appended, and every key runs
            // the search again.
            if (!itemsGrid.Visible)
            {
                labelControl.ResetText();
                itemsGrid.Visible = true;
            }
            labelControl.Text = labelControl.Text + tecla.ToString().ToUpper();
            LoadProducts();
            // Focus goes back to the receipt roll, so the next keys are not typed into the grid.
            ActiveControl = receiptRollControl;
        }

        public void ReducaoZ()
        {
            // Emitters other than EmissorECF do nothing here.
            if (this.Emissor is EmissorECF)
                (this.Emissor as EmissorECF).ReducaoZ();
        }

        protected override void Dispose(bool disposing)
        {

            // The designer components are released only on an explicit Dispose, not from
            // finalization.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
