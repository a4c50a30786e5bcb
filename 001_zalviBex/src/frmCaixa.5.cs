using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ACBrFramework;
using ACBrFramework.BAL;
using DevExpress.XtraEditors;
using zalviBex.Controles;
using zalviBex.Dao;
using zalviBex.Modelos;
using log4net;
using NHibernate;


namespace zalviBex
{
    public partial class frmCaixa : XtraForm
    {
        public VendaItem VenderItem(string codigoBarras, decimal valorUnitario = 0, decimal quantidade = 0)
        {
            ITransaction transaction = null;

            // Re-entry guard. The flag is set inside the try and cleared in the finally, so every
            // return path below resets it and a second call during a dialog returns null.
            if (sellingInProgress)
                return null;

            try
            {
                sellingInProgress = true;

                if ((statusPdv == Enums.StatusPDVEnum.Venda) && (MessageBox.Show(this, "Deseja finalizar a venda?", "Confirmação", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes))
                {
                    return null;
                }

                Produto produto = this.FindProductByBarcode(codigoBarras);

                if (produto == null)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    frmProdutos frm = new frmProdutos();
                    try
                    {
                        if ((frm.ShowDialog() == DialogResult.OK) && (frm.Produto != null))
                        {
                            int codigoInterno = frm.Produto.Codigo;
                            // The chosen product's internal code becomes the lookup key, both for
                            // the second search and for the later calls that use codigoBarras.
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


                    produto = this.FindProductByBarcode(codigoBarras);
                }

                // If the second lookup also returns null, this access throws and the catch below
                // shows the error.
                if (produto.ProdutoControlado)
                {
                    DialogResult rs = MessageBox.Show(LanguageHelpers.GetString("PRODUTO CONTROLADO."));

                    return null;
                }

                labelControl.Text = Convert.ToString(produto.Descricao);

                if (CtrlPesquisa.PesquisaValida(this, codigoBarras))
                    CtrlResultado.BuscarProduto(this, produto, codigoBarras);

                // Zero means "not given". The price comes from the argument, then from lblDesconto
                // when manual value entry is on, then from the product's sale price.
                if (valorUnitario.Equals(0))
                {
                    if (manualValueEnabled)
                        CtrlHelpers.TextoParaDecimal(lblDesconto.Text, out valorUnitario);

                    if (valorUnitario.Equals(0))
                        valorUnitario = produto.Venda;
                }

                if (quantidade.Equals(0))
                {
                    // With no quantity given, the weight last written to lblPeso by
                    // CapturarPesoBalanca is used.
                    CtrlHelpers.TextoParaDecimal(lblPeso.Text, out quantidade);

                    if (quantidade.Equals(0))
                    {
                        DialogResult rs = MessageBox.Show(LanguageHelpers.GetString("QUANTIDADE INVÁLIDA."));

                        return null;
                    }
                }

                if (valorUnitario.Equals(0))
                {
                    MessageBox.Show(LanguageHelpers.GetString("PRODUTO SEM VALOR CADASTRADO. VERIFIQUE."),
                        Globalization.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return null;
                }

                // Every amount is rounded to 2 places, with the mode chosen by _valoresRoundOff.
                decimal _valorCheio = Global.Arredondar((valorUnitario*quantidade), 2, _valoresRoundOff == 1);
                decimal _valorDesconto = 0;

                if (produto.CalculaDescontoVenda == 1)
                {
                    // Both discounts are taken from the same full value, not one after the other.
                    // With a full value of 20.00, 10% gives 2.00, a second 5% gives 1.00, and the
                    // final value is 17.00.
                    _valorDesconto = Global.Arredondar((Global.Arredondar((GlobalFramework.SessionFramework.ProdutoPlanoPagamento.GetByPlanoPagamentoProduto(this.Venda.PlanoPagamento, produto)?.PercentualDesconto ?? 0), 2, _valoresRoundOff == 1)/100)*_valorCheio, 2, _valoresRoundOff == 1);
                }

                decimal _valorDesconto2 = 0;

                if (produto.PermiteDesconto == true)
                {
                    _valorDesconto2 = Global.Arredondar((Global.Arredondar((GlobalFramework.SessionFramework.ProdutoPlanoPagamento.GetByPlanoPagamentoProduto(this.Venda.PlanoPagamento, produto)?.PercentualDesconto2 ?? 0), 2, _valoresRoundOff == 1)/100)*_valorCheio, 2, _valoresRoundOff == 1);
                }



                decimal _valorFinal = Global.Arredondar((_valorCheio - _valorDesconto - _valorDesconto2), 2, _valoresRoundOff == 1);

                if (_valorDesconto > _valorCheio)
                    throw new Exception(LanguageHelpers.GetString("VALOR INVÁLIDO."));

                VendaItem venderItem = new VendaItem();
                venderItem.Quantidade = quantidade;
                venderItem.ValorUnitario = valorUnitario;
                venderItem.Descricao = produto.Descricao;
                // Position is the list count plus one. The item joins the list only at the end, so
                // a failure before that leaves the count unchanged. Cancelled items stay in the
                // list, so positions are not reused.
                venderItem.Posicao = Venda.ListaItens.Count + 1;
                venderItem.PercentualDesconto = _valorDesconto;
                venderItem.Produto = produto;
                venderItem.CodigoSATCFe = produto.CodigoSATCFe ?? "0";
                venderItem.CstIcms = produto.CstIcms;
                venderItem.Aliquota = produto.AliquotaIcms;
                venderItem.ValorTotalItem = _valorCheio;
                venderItem.ValorFinal = _valorFinal;
                venderItem.PercentualDesconto2 = _valorDesconto2;
                venderItem.PercentualReducaoBaseIcms = produto.PercentualReducaoBaseIcms;
                venderItem.Cest = produto.Cest;

                venderItem.PautaFiscal = this.ReferenciaPauta(produto, GlobalFramework.SessionFramework.Uf.Codigo);
                venderItem.AliquotaCpfNota = produto.Grupo.AliquotaCpfNota;
                

                // A true result from the emitter ends the call here, before the item is saved,
                // shown or added to the totals.
                if (emissor.Emite(venderItem))
                {
                    return null;
                }

                venderItem.Venda = Venda;

                AppInfo.Log.Info(LanguageHelpers.GetString("NHibernate.IIniciando transação"));
                // The transaction covers only the item save. The receipt, image and totals change
                // only after the commit succeeds.
                transaction = session.BeginTransaction(System.Data.IsolationLevel.ReadUncommitted);
                session.Save(venderItem);
                transaction.Commit();
                AppInfo.Log.Info(LanguageHelpers.GetString("NHibernate.IIniciando transação"));

                bobina.AddVendaItem(venderItem);
                receiptRollControl.AddItem(venderItem);

                int imagemId = venderItem.Produto.Codigo;

                Image imagem = this.GetProdutoImagem(imagemId.ToString(), LanguageHelpers.GetString("IMAGENS"));

                if (imagem != null)
                    iconPictureBox.Image = imagem;
                else
                    iconPictureBox.Image = Resources.ResourceHelpers.GetIcone((int) '1');

                Venda.ValorTotalVenda = Global.Arredondar((Venda.ValorTotalVenda + venderItem.ValorTotalItem), 2,
                    _valoresRoundOff == 1);
                Venda.ValorDesconto = Global.Arredondar((Venda.ValorDesconto + venderItem.ValorDescontoItem), 2,
                    _valoresRoundOff == 1);
                Venda.ValorEmAberto = Global.Arredondar(Venda.ValorEmAberto + venderItem.ValorFinal, 2,
                    _valoresRoundOff == 1);

                AtualizarInformacoesVenda();
                AtualizaStatusCaixa();

                manualValueEnabled = false;

                Venda.ListaItens.Add(venderItem);

                return venderItem;
            }
            catch (Exception ex)
            {
                // A rollback only happens if the failure came between BeginTransaction and Commit.
                if ((transaction != null) && transaction.IsActive)
                    transaction.Rollback();

                string mensagem = (ex.InnerException != null)
                    ? string.Concat(ex.InnerException.Message)
                    : ex.Message;

                DialogResult rs = MessageBox.Show(string.Concat(LanguageHelpers.GetString("Ocorreu um erro ao incluir o item na venda! Erro:"), mensagem));

                return null;
            }
            finally
            {
                sellingInProgress = false;
            }
        }

        public void AtualizarValores()
        {
            if (Venda == null)
                totalLabel.Text = LanguageHelpers.GetString("R$ 0,00");
            else
                totalLabel.Text = Venda.ValorFinalVenda.ToString(Globalization.MoneyStringFormat);
        }

        private void HandleBarcodeKeyDown(object sender, KeyEventArgs e)
        {
        }

        public void CapturarPesoBalanca()
        {
            if (scale != null)
            {
                decimal peso = 0;
                int contaPesagens = 0;

                Cursor.Current = Cursors.WaitCursor;

                try
                {
                    // Each failed reading adds 5, so there are at most 3 reads of up to 3000 each.
                    // The last value is written even if it is zero or negative.
                    while (contaPesagens < 15)
                    {
                        peso = scale.LePeso(3000);

                        if (peso <= 0)
                        {
                            contaPesagens += 5;
                        }
                        else
                        {
                            break;
                        }
                    }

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

        private void HandleInputKeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Returns the first item at that position. Returns null if none matches or if reading the
        /// list throws.
        /// </summary>
        public VendaItem ProdutoNaPosicao(int posicao)
        {
            try
            {
                foreach (VendaItem item in Venda.ListaItens)
                {
                    if (item.Posicao == posicao)
                        return item;
                }
            }
            catch (Exception)
            {
                return null;
            }

            return null;
        }

        public bool CancelarItem(int posicaoItem)
        {
            VendaItem itemCancelado = null;

            foreach (VendaItem item in Venda.ListaItens)
            {
                if (item.Posicao == posicaoItem)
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

            // This check stops a second cancel from subtracting the item from the totals twice.
            if (itemCancelado.Cancelado)
            {
                MessageBox.Show(LanguageHelpers.GetString("O Item informado já se encontra cancelado!"));

                return false;
            }

            // The receipt and totals are updated whatever the emitter returns. The result only
            // reports the emitter's outcome.
            bool sucesso = emissor.CancelarItem(itemCancelado);

            bobina.CancelarItem(itemCancelado);
            receiptRollControl.CancelarItem(itemCancelado);

            // The totals subtract exactly the amounts VenderItem added for this item.
            Venda.ValorTotalVenda = Global.Arredondar(Venda.ValorTotalVenda - itemCancelado.ValorTotalItem, 2,
                _valoresRoundOff == 1);
            Venda.ValorDesconto = Global.Arredondar(Venda.ValorDesconto - itemCancelado.ValorDescontoItem, 2,
                _valoresRoundOff == 1);
            Venda.ValorEmAberto = Global.Arredondar(Venda.ValorEmAberto - itemCancelado.ValorFinal, 2,
                _valoresRoundOff == 1);

            // The item is marked as cancelled but stays in the list.
            itemCancelado.Cancelado = true;

            AtualizarInformacoesVenda();

            return sucesso;
        }

        public void SalvarVenda(bool flush = true)
        {
            // The open value is recalculated only when payments exist and the stored value is
            // negative.
            if (this.Venda.ListaPagamentos.Count > 0 && this.Venda.ValorEmAberto < 0)
                this.Venda.AtualizarValorEmAberto();

            session.Save(this.Venda);

            // Without a flush the save stays pending in the session.
            if (flush)
            {
                session.Flush();
                session.Merge(this.Venda);
            }
        }
    }
}
