/*
 * Handles the till's item flow: key presses build an entry such as "3*789" in txtEntrada, Enter or
 * F1 pass it through LancarEntrada to VenderItem, and CancelarItem, CapturarPesoBalanca and
 * SalvarVenda serve the other till keys and the close of a sale. VenderItem finds the product,
 * works out price and quantity, asks the emitter, saves the item in an NHibernate transaction,
 * then updates bobina, receiptRollControl and the sale totals. CancelarItem subtracts the same
 * totals once the emitter accepts the cancellation. All of these share the open sale in Venda, the
 * session and the rounding flag _valoresRoundOff.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ACBrFramework;
using ACBrFramework.BAL;
using DevExpress.XtraEditors;
using zalviBex.Controles;
using zalviBex.Modelos;
using zalviBex.Util;
using log4net;
using NHibernate;


namespace zalviBex
{
    public partial class frmCaixa : XtraForm
    {
        /// <summary>
        /// Returns the saved item, or null when the call is refused, cancelled or fails; a zero
        /// valorUnitario or quantidade means the value is taken from the screen or the product.
        /// </summary>
        public VendaItem VenderItem(string codigoBarras, decimal valorUnitario = 0, decimal quantidade = 0)
        {
            ITransaction transaction = null;

            // This return comes before the try block, so the finally block does not run and the
            // flag stays owned by the call already in progress.
            if (sellingInProgress)
                return null;

            try
            {
                sellingInProgress = true;

                Produto produto = this.FindProductByBarcode(codigoBarras);

                // An unknown code opens the product search, and the chosen product's Id takes the
                // place of the code.
                if (produto == null)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    frmProdutos frm = new frmProdutos();
                    try
                    {
                        if ((frm.ShowDialog() == DialogResult.OK) && (frm.Produto != null))
                        {
                            int codigoInterno = frm.Produto.Id;
                            codigoBarras = codigoInterno.ToString();
                            if (string.IsNullOrWhiteSpace(codigoBarras))
                                return null;
                        }
                        else
                        {
                            return null;
                        }
                    }
                    finally
                    {
                        if (frm != null)
                            frm.Dispose();
                    }


                    // Looks the product up again, now with the Id text as the code.
                    produto = this.FindProductByBarcode(codigoBarras);
                }

                labelControl.Text = Convert.ToString(produto.Descricao);

                // Price order: the argument, then lblDesconto's text when manualValueEnabled is
                // set, then the product's ValorVenda.
                if (valorUnitario.Equals(0))
                {
                    if (manualValueEnabled)
                        CtrlHelpers.TextoParaDecimal(lblDesconto.Text, out valorUnitario);

                    if (valorUnitario.Equals(0))
                        valorUnitario = produto.ValorVenda;
                }

                if (quantidade.Equals(0))
                {
                    // lblPeso holds the scale reading or the quantity typed before '*' in
                    // LancarEntrada, so that reading or quantity becomes the item's quantity here.
                    CtrlHelpers.TextoParaDecimal(lblPeso.Text, out quantidade);

                    if (quantidade.Equals(0))
                    {
                        MessageBox.Show(LanguageHelpers.GetString("QUANTIDADE INVÁLIDA."));

                        return null;
                    }
                }

                if (valorUnitario.Equals(0))
                {
                    MessageBox.Show(LanguageHelpers.GetString("PRODUTO SEM VALOR CADASTRADO. VERIFIQUE."),
                        "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return null;
                }

                // Full value at two places, e.g. 0,755 × 3,99 = 3,01245, rounded to 3,01; the
                // third argument passes the store's rounding setting on to Global.Arredondar.
                decimal _valorCheio = Global.Arredondar((valorUnitario*quantidade), 2, _valoresRoundOff == 1);
                decimal _valorDesconto = 0;

                decimal _valorDesconto2 = 0;



                // Both discounts are zero here, so the final value equals the full value.
                decimal _valorFinal = Global.Arredondar((_valorCheio - _valorDesconto - _valorDesconto2), 2, _valoresRoundOff == 1);

                if (_valorDesconto > _valorCheio)
                    throw new Exception(LanguageHelpers.GetString("VALOR INVÁLIDO."));

                VendaItem venderItem = new VendaItem();
                venderItem.Quantidade = quantidade;
                venderItem.ValorUnitario = valorUnitario;
                venderItem.Descricao = produto.Descricao;
                // Numbering counts every item in the list, cancelled ones included, so positions
                // stay unique; CancelarItem and ProdutoNaPosicao search by this number.
                venderItem.Sequencia = Venda.Items.Count + 1;
                venderItem.ValorDesconto = _valorDesconto + _valorDesconto2;
                venderItem.Produto = produto;
                venderItem.CST_CSOSN = produto.Tributo != null ? produto.Tributo.CST : null;
                venderItem.AliquotaICMS = produto.Tributo != null ? produto.Tributo.Aliquota : 0;
                // ValorBruto and ValorTotal both take the full value before discounts.
                venderItem.ValorBruto = venderItem.ValorTotal = _valorCheio;
                venderItem.ValorLiquido = _valorFinal;
                // The tax estimate is worked out on the final value, not the full one.
                venderItem.ValorTributos = CalcularValorTributo(produto, _valorFinal);

                // A false result from the emitter ends the call here, before the item is saved,
                // shown or added to the totals.
                if (!emissor.VenderItem(venderItem))
                {
                    return null;
                }

                // The item is linked to the sale only after the emitter has accepted it.
                venderItem.Venda = Venda;

                AppInfo.Log.Info(LanguageHelpers.GetString("NHibernate.IIniciando transação"));
                // The transaction covers only the save of the item; the display and totals that
                // follow are not part of it.
                transaction = session.BeginTransaction();
                session.Save(venderItem);
                transaction.Commit();
                AppInfo.Log.Info(LanguageHelpers.GetString("NHibernate.IIniciando transação"));

                bobina.VenderItem(venderItem);
                receiptRollControl.VenderItem(venderItem);

                int imagemId = venderItem.Produto.Id;

                Image imagem = this.GetProdutoImagem(imagemId.ToString(), LanguageHelpers.GetString("IMAGENS"));

                if (imagem != null)
                    iconPictureBox.Image = imagem;
                else
                    iconPictureBox.ImageLocation = Info.Layout.ProdutoSemImagem;

                // Each total of the sale grows by the item's value and is rounded again, so the
                // totals always stay at two decimal places.
                Venda.ValorBruto = Global.Arredondar((Venda.ValorBruto + venderItem.ValorBruto), 2,
                    _valoresRoundOff == 1);
                Venda.ValorDesconto = Global.Arredondar((Venda.ValorDesconto + venderItem.ValorDesconto), 2,
                    _valoresRoundOff == 1);
                Venda.ValorLiquido = Global.Arredondar(Venda.ValorLiquido + venderItem.ValorLiquido, 2,
                    _valoresRoundOff == 1);

                AtualizarInformacoesVenda();
                AtualizaStatusCaixa();

                // Clears the manual-price mode so the next item goes back to the product's price
                // unless it is switched on again.
                manualValueEnabled = false;

                // The item joins the sale's list last, after its number was taken from the list's
                // count.
                Venda.Items.Add(venderItem);

                return venderItem;
            }
            catch (Exception ex)
            {
                // Rolls back only while the transaction is still open, i.e. when Save or Commit
                // threw.
                if ((transaction != null) && transaction.IsActive)
                    transaction.Rollback();

                // The inner exception's message is preferred since it usually carries the database
                // error.
                string mensagem = (ex.InnerException != null)
                    ? string.Concat(ex.InnerException.Message)
                    : ex.Message;

                MessageBox.Show(string.Concat(LanguageHelpers.GetString("Ocorreu um erro ao incluir o item na venda! Erro:"), mensagem));

                return null;
            }
            finally
            {
                // Releases the guard on every path inside the try block, success or failure.
                sellingInProgress = false;
            }
        }

        /// <summary>
        /// Shows the sale's net value in the current culture's currency format, or a fixed
        /// localized zero when no sale is open.
        /// </summary>
        public void AtualizarValores()
        {
            if (Venda == null)
                totalLabel.Text = LanguageHelpers.GetString("R$ 0,00");
            else
                totalLabel.Text = Venda.ValorLiquido.ToString("C2");
        }

        /// <summary>
        /// Teclas do caixa (KeyPreview): Enter vende o código digitado ("3*código" vende 3),
        /// abrindo a venda se preciso, ou o produto escolhido na grade de pesquisa; F1 pesquisa
        /// produtos, F2 cliente, F3 desconto/acréscimo, F4 peso da balança, F5 fechamento
        /// (pagamento), F6 cancela item, F7 cancela a venda, F8 cancela a última venda, F9
        /// redução Z, F12 menu principal; Esc limpa o que foi digitado ou, sem venda, sai.
        /// </summary>
        private void frmCaixa_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (!string.IsNullOrEmpty(txtEntrada.Text))
                    LancarEntrada();
                else if (itemsGrid.Visible && itemsGrid.Focused && itemsView.RowCount > 0)
                {
                    // A sale is opened on demand; if IniciarVenda returns false nothing is sold.
                    if (Venda != null || IniciarVenda())
                        AddSelectedProduct();
                }
                else
                    return;
            }
            else if (e.KeyCode == Keys.F1)
            {
                LancarEntrada();
            }
            else if (e.KeyCode == Keys.F2)
            {
                using (frmClientes frm = new frmClientes())
                    if (frm.ShowDialog() == DialogResult.OK && frm.ClienteSelecionado != null)
                    {
                        // Choosing a customer with no open sale starts one for that customer.
                        if (Venda == null)
                            IniciarVenda(frm.ClienteSelecionado);
                        else
                            Venda.Cliente = frm.ClienteSelecionado;
                        AtualizarInformacoesVenda();
                    }
            }
            else if (e.KeyCode == Keys.F3 && Venda != null)
            {
                using (frmDescontoAcrescimo frm = new frmDescontoAcrescimo())
                    frm.ShowDialog();
                AtualizarInformacoesVenda();
            }
            else if (e.KeyCode == Keys.F4)
            {
                CapturarPesoBalanca();
            }
            else if (e.KeyCode == Keys.F5 && Venda != null && Venda.Items.Any(i => !i.Cancelado))
            {
                AbrirFechamentoVenda();
            }
            else if (e.KeyCode == Keys.F6 && Venda != null)
            {
                using (frmCancelarItem frm = new frmCancelarItem())
                    if (frm.ShowDialog() == DialogResult.OK)
                        CancelarItem(frm.Posicao);
            }
            else if (e.KeyCode == Keys.F7 && Venda != null)
            {
                if (MessageBox.Show("Cancelar a venda atual?", AppInfo.MsgPDV, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    CancelarVenda();
            }
            else if (e.KeyCode == Keys.F8 && Venda == null)
            {
                CancelarUltimaVenda();
            }
            else if (e.KeyCode == Keys.F9 && Venda == null)
            {
                ReducaoZ();
            }
            else if (e.KeyCode == Keys.F12)
            {
                using (frmMenuPrincipal frm = new frmMenuPrincipal())
                    frm.ShowDialog();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                // Esc first clears the typed entry and hides the search grid; only when there is
                // nothing to clear and no sale is open does it offer to leave.
                if (!string.IsNullOrEmpty(txtEntrada.Text) || itemsGrid.Visible)
                {
                    txtEntrada.ResetText();
                    lblEntrada.ResetText();
                    itemsGrid.Visible = false;
                }
                else if (Venda == null && MessageBox.Show("Sair do caixa?", AppInfo.MsgPDV, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    Close();
            }
            else
                return;

            // Only keys that were acted on are marked handled; the else branches return early so
            // other keys, and guarded keys whose condition fails, reach the controls.
            e.Handled = true;
        }

        /// <summary>
        /// Vende o que foi digitado: "quantidade*código" põe a quantidade no peso antes de vender.
        /// Sem código, VenderItem abre a pesquisa de produtos.
        /// </summary>
        private void LancarEntrada()
        {
            // Example: "2,5*123" puts "2,5" in lblPeso and sells code "123"; only the first '*'
            // splits the text.
            string entrada = txtEntrada.Text;
            int asterisco = entrada.IndexOf('*');
            if (asterisco >= 0)
            {
                lblPeso.Text = entrada.Substring(0, asterisco);
                entrada = entrada.Substring(asterisco + 1);
            }

            txtEntrada.ResetText();
            // The entry is cleared before selling, and LimparCampos runs even when no sale could
            // be opened.
            if (Venda != null || IniciarVenda())
                VenderItem(entrada);
            LimparCampos();
        }

        /// <summary>
        /// Reads the scale up to three times, each with 3000 passed to LePeso, and stops at the
        /// first positive weight.
        /// </summary>
        public void CapturarPesoBalanca()
        {
            if (scale != null)
            {
                decimal peso = 0;
                int contaPesagens = 0;

                Cursor.Current = Cursors.WaitCursor;

                try
                {
                    while (contaPesagens < 15)
                    {
                        peso = scale.LePeso(3000);

                        if (peso <= 0)
                        {
                            // Steps of 5 up to 15 give three attempts: 0, 5 and 10.
                            contaPesagens += 5;
                        }
                        else
                        {
                            break;
                        }
                    }

                    // The last reading is shown even when no positive weight came back.
                    lblPeso.Text = peso.ToString();
                }
                finally
                {
                    CtrlHelpers.TrataCursor(this);
                }
            }
            else
            {
                MessageBox.Show(LanguageHelpers.GetString("NÃO FOI POSSÍVEL COMUNICAR COM A BALANÇA."));
            }
        }

        /// <summary>
        /// Dígitos, vírgula e '*' formam o código (com a quantidade) em txtEntrada; letras e
        /// espaço pesquisam produtos pela descrição na grade; Backspace apaga o último dígito.
        /// </summary>
        private void frmCaixa_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Digits, comma and '*' build the entry; these characters never reach ProcessCodeKey.
            if (char.IsDigit(e.KeyChar) || e.KeyChar == ',' || e.KeyChar == '*')
                txtEntrada.Text += e.KeyChar.ToString();
            else if (e.KeyChar == '\b' && txtEntrada.Text.Length > 0)
                txtEntrada.Text = txtEntrada.Text.Substring(0, txtEntrada.Text.Length - 1);
            else if (char.IsLetter(e.KeyChar) || e.KeyChar == ' ')
                ProcessCodeKey(e.KeyChar);
            else
                return;

            // The label mirrors txtEntrada after each handled key, including after ProcessCodeKey.
            lblEntrada.Text = txtEntrada.Text;
            e.Handled = true;
        }

        /// <summary>
        /// Returns the first item with the given number, cancelled or not; when Venda is null the
        /// exception is caught and null is returned.
        /// </summary>
        public VendaItem ProdutoNaPosicao(int posicao)
        {
            try
            {
                foreach (VendaItem item in Venda.Items)
                {
                    if (item.Sequencia == posicao)
                        return item;
                }
            }
            catch (Exception)
            {
                return null;
            }

            return null;
        }

        /// <summary>
        /// Looks the item up by its number; an unknown number or an item already cancelled shows a
        /// message and returns false without calling the emitter.
        /// </summary>
        public bool CancelarItem(int posicaoItem)
        {
            VendaItem itemCancelado = null;

            foreach (VendaItem item in Venda.Items)
            {
                if (item.Sequencia == posicaoItem)
                {
                    itemCancelado = item;
                    break;
                }
            }

            if (itemCancelado == null)
            {
                MessageBox.Show(LanguageHelpers.GetString("Item pesquisado não encontrado!"));

                return false;
            }

            if (itemCancelado.Cancelado)
            {
                MessageBox.Show(LanguageHelpers.GetString("O Item informado já se encontra cancelado!"));

                return false;
            }

            // The receipt, totals and flag change only when the emitter cancels the item.
            bool sucesso = emissor.CancelarItem(itemCancelado);
            if (!sucesso)
                return false;

            bobina.CancelarItem(itemCancelado);
            receiptRollControl.CancelarItem(itemCancelado);

            // Subtracts the same three values that VenderItem added, rounded the same way, so the
            // totals go back to what they were before the item.
            Venda.ValorBruto = Global.Arredondar(Venda.ValorBruto - itemCancelado.ValorBruto, 2,
                _valoresRoundOff == 1);
            Venda.ValorDesconto = Global.Arredondar(Venda.ValorDesconto - itemCancelado.ValorDesconto, 2,
                _valoresRoundOff == 1);
            Venda.ValorLiquido = Global.Arredondar(Venda.ValorLiquido - itemCancelado.ValorLiquido, 2,
                _valoresRoundOff == 1);

            // The item stays in the list with its number and is only flagged, which keeps later
            // numbers and ProdutoNaPosicao working; Flush writes the flag through the session.
            itemCancelado.Cancelado = true;
            session.Flush();

            AtualizarInformacoesVenda();

            return sucesso;
        }

        /// <summary>
        /// Example: net 47,50 and paid 50,00 give a change of 2,50; with flush false the save waits
        /// for a later Flush.
        /// </summary>
        public void SalvarVenda(bool flush = true)
        {
            // The change is the part paid above the net value, worked out only when payments exist
            // and the open value is negative.
            if (this.Venda.Pagamentos.Count > 0 && this.Venda.ValorLiquido - this.Venda.ValorPago < 0)
                this.Venda.Troco = this.Venda.ValorPago - this.Venda.ValorLiquido;

            session.Save(this.Venda);

            if (flush)
            {
                session.Flush();
                // Merge runs after Flush, passing this.Venda to the session once its changes are
                // written.
                session.Merge(this.Venda);
            }
        }
    }
}
