using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using NHibernate.Criterion;
using zalviBex.Modelos;
using zalviBex.Repositorio;
using zalviBex.Tipos;
using zalviBex.ExcecoesPersonalizadas;
using DevExpress.XtraWizard;

namespace zalviBex
{
    /// <summary>
    /// Credit-sale wizard: the first page picks a payment plan, the second lists the dated
    /// instalments in ListaParcelas and checks them against the customer's credit limit.
    /// </summary>
    public class frmPrazo : DevExpress.XtraEditors.XtraForm
    {
        private decimal m_dValorTotal;
        private decimal m_dSaldoReceber;
        private List<VendaPag> m_lstVendaPag = new List<VendaPag>();
        private zalviBex.Modelos.PlanoPagamento dPlanoPagamento;

        public List<VendaPag> ListaParcelas;

        public frmPrazo()
        {
            InitializeComponent();
        }

        #region Validacao Passos

        private void CarregarPlano(object sender, WizardPageValidatingEventArgs e)
        {
            if (e.Direction == Direction.Forward)
            {
                // Uses the first selected row; an empty grid keeps the wizard on this page.
                if (this.grdViewPlanoPagamento.RowCount > 0) dPlanoPagamento = this.grdViewPlanoPagamento.GetRow(this.grdViewPlanoPagamento.GetSelectedRows()[0])
                                                as zalviBex.Modelos.PlanoPagamento;
                else e.Valid = false;
            }
        }

        /// <summary>
        /// Wired to PageInit of the instalments page, so it runs each time that page is entered.
        /// Clearing first keeps repeated Back/Next from adding duplicate entries.
        /// </summary>
        private void wzdPrazo_FinishClick(object sender, EventArgs e)
        {
            ListaParcelas.Clear();

            this.grdDetalhesParcelas.DataSource = null;

            if (this.dPlanoPagamento != null)
            {
                VendaPag vp;
                DateTime dtFinal;

                // A single-condition plan gets one entry for the whole total, with no down payment
                // split off.
                if (dPlanoPagamento.NuCondicao == 1)
                {
                    vp = new zalviBex.Modelos.VendaPag();
                    vp.Valor = m_dValorTotal;
                    vp.vlParcela = m_dValorTotal;
                    dtFinal = DateTime.Today;
                    vp.dtVencimento = dtFinal.AddDays(dPlanoPagamento.Intervalo);
                    vp.idPlanoPagamento = dPlanoPagamento;
                    // Take(1) makes SingleOrDefault return the first match, or null when no Titulo
                    // has this type.
                    vp.tipoTitulo = AppInfo.ConexaoLocal.Sessao.QueryOver<zalviBex.Modelos.Titulo>().Where(t => t.TipoTitulo == zalviBex.Tipos.TipoTitulo.Receber).Take(1).SingleOrDefault();

                    ListaParcelas.Add(vp);
                }
                else
                {
                    decimal vlEntrada = RetornaValorEntrada();

                    if (vlEntrada > 0)
                    {
                        vp = new zalviBex.Modelos.VendaPag();
                        vp.Valor = vlEntrada;
                        vp.vlParcela = vlEntrada;
                        vp.dtVencimento = DateTime.Today;
                        vp.idPlanoPagamento = dPlanoPagamento;
                        vp.tipoTitulo = AppInfo.ConexaoLocal.Sessao.QueryOver<zalviBex.Modelos.Titulo>().Where(t => t.TipoTitulo == zalviBex.Tipos.TipoTitulo.Receber).Take(1).SingleOrDefault();

                        ListaParcelas.Add(vp);
                    }

                    // A down payment counts as one of the plan's NuCondicao entries. E.g.
                    // NuCondicao 4 with a down payment gives 3 dated instalments.
                    int prazoMedio = vlEntrada > 0 ? dPlanoPagamento.NuCondicao - 1 : dPlanoPagamento.NuCondicao;

                    // The zero guard avoids dividing by zero; the loop below then adds nothing.
                    decimal vlParcela = prazoMedio > 0 ? (m_dSaldoReceber / prazoMedio).Arredonda(2, true) : m_dSaldoReceber;

                    for (int i = 1; i <= prazoMedio; i++)
                    {
                        vp = new zalviBex.Modelos.VendaPag();
                        vp.vlParcela = vlParcela;
                        vp.Valor = vlParcela;
                        vp.idPlanoPagamento = dPlanoPagamento;
                        dtFinal = DateTime.Today;
                        // Due dates step by Intervalo days from today, e.g. Intervalo 30 gives 30,
                        // 60, 90.
                        vp.dtVencimento = dtFinal.AddDays(dPlanoPagamento.Intervalo * i);

                        ListaParcelas.Add(vp);
                    }

                    var ValorTotal = ListaParcelas.Sum(p => p.Valor);

                    // The rounding leftover goes onto the last entry so the list sums to exactly
                    // m_dValorTotal. E.g. 100.00 over 3 gives 33.33 each, and the last becomes
                    // 33.34.
                    decimal vlSaldoParcela = (m_dValorTotal - ValorTotal).Arredonda(2, true);

                    // Needs at least one entry. With no down payment and NuCondicao of 0 the list
                    // is empty and Last() throws.
                    ListaParcelas.Last().Valor = (ListaParcelas.Last().Valor + vlSaldoParcela);
                    ListaParcelas.Last().vlParcela = (ListaParcelas.Last().vlParcela + vlSaldoParcela);
                }

                this.grdDetalhesParcelas.BeginUpdate();
                this.grdDetalhesParcelas.DataSource = ListaParcelas;
                this.grdDetalhesParcelas.EndUpdate();
            }
        }

        /// <summary>
        /// Wired to the instalments page's PageValidating; only moving forward is checked, so Back
        /// is never blocked.
        /// </summary>
        private void frmPrazo_Finish(object sender, WizardPageValidatingEventArgs e)
        {
            if (e.Direction == Direction.Forward)
            {
                if (AppInfo.ClienteTemLimite)
                {
                    zalviBex.Modelos.Venda venda = frmCaixa.Instancia.Venda;
                    // Only entries whose idVenda equals the current sale's count toward the limit.
                    decimal dValorDesejadoParcelas = ListaParcelas.Where(p => Equals(p.idVenda, venda.idVenda)).Sum(o => o.Valor);

                    zalviBex.Modelos.Correntista correntista = frmCaixa.Instancia.Venda.Correntista;

                    decimal dLimiteDisponivel = correntista.DisponivelLimite;

                    decimal dLimiteRestante = (dLimiteDisponivel - dValorDesejadoParcelas);

                    if (dLimiteRestante < 0)
                    {
                        string titulo = "CREDITO DISPONÍVEL: {0:c2}" + Padrao.Enter +
                            "SALDO DESEJADO: {1:c2}" + Padrao.Enter +
                            "SALDO RESTANTE EM LIMITE:{2:c2}" + Padrao.Enter +
                            "CONTINUAR CONSULTANDO LIMITE ?";

                        decimal dLimiteCredito = correntista.LimiteCredito;

                        string retorno = string.Format(titulo, dLimiteDisponivel.ToString("c2"), dLimiteCredito.ToString("c2"), dValorDesejadoParcelas.ToString("c2"), dLimiteRestante.ToString("c2"));

                        if (Verificar.Escolha(MensagemPadrao.RetornaMensagem(DispararExcecao.Atencao, retorno)) == false)
                        {
                            // Declining keeps the wizard on this page.
                            e.Valid = false;
                            return;
                        }
                    }
                }
            }

        }

        #endregion Validacao Passos

        #region Métodos Privados

        /// <summary>
        /// Down payment is the sum of payments already recorded whose type is not Prazo; 0 when
        /// there are none.
        /// </summary>
        private decimal RetornaValorEntrada()
        {
            return m_lstVendaPag.Where(p => p.idTipoPagamento.TipoPagamento != zalviBex.Tipos.TipoPagamento.Prazo).Sum(p => p.vlParcela);
        }

        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraWizard.WizardControl wzdPrazo;
        private DevExpress.XtraWizard.WelcomeWizardPage wpgPlano;
        private DevExpress.XtraWizard.WizardPage wpgParcelas;
        private System.Windows.Forms.Panel pnlTotais;
        private System.Windows.Forms.Label lblValorTotal;
        private System.Windows.Forms.Label lblSaldoReceber;
        private System.Windows.Forms.Label lblTituloValorTotal;
        private System.Windows.Forms.Label lblTituloSaldoReceber;
        private DevExpress.XtraGrid.GridControl grdPlanoPagamento;
        private DevExpress.XtraGrid.Views.Grid.GridView grdViewPlanoPagamento;
        private DevExpress.XtraGrid.Columns.GridColumn colDescricao;
        private DevExpress.XtraGrid.Columns.GridColumn colNuCondicao;
        private DevExpress.XtraGrid.Columns.GridColumn colValorPlano;
        private DevExpress.XtraGrid.GridControl grdDetalhesParcelas;
        private DevExpress.XtraGrid.Views.Grid.GridView grdViewParcelas;
        private DevExpress.XtraGrid.Columns.GridColumn colVencimento;
        private DevExpress.XtraGrid.Columns.GridColumn colTipoTitulo;
        private DevExpress.XtraGrid.Columns.GridColumn colValor;
        private DevExpress.XtraGrid.Columns.GridColumn colPlano;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPrazo));
            this.wzdPrazo = new DevExpress.XtraWizard.WizardControl();
            this.wpgPlano = new DevExpress.XtraWizard.WelcomeWizardPage();
            this.grdPlanoPagamento = new DevExpress.XtraGrid.GridControl();
            this.grdViewPlanoPagamento = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colDescricao = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNuCondicao = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colValorPlano = new DevExpress.XtraGrid.Columns.GridColumn();
            this.pnlTotais = new System.Windows.Forms.Panel();
            this.lblValorTotal = new System.Windows.Forms.Label();
            this.lblSaldoReceber = new System.Windows.Forms.Label();
            this.lblTituloValorTotal = new System.Windows.Forms.Label();
            this.lblTituloSaldoReceber = new System.Windows.Forms.Label();
            this.wpgParcelas = new DevExpress.XtraWizard.WizardPage();
            this.grdDetalhesParcelas = new DevExpress.XtraGrid.GridControl();
            this.grdViewParcelas = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colVencimento = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPlano = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTipoTitulo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colValor = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.wzdPrazo)).BeginInit();
            this.wzdPrazo.SuspendLayout();
            this.wpgPlano.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdPlanoPagamento)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdViewPlanoPagamento)).BeginInit();
            this.pnlTotais.SuspendLayout();
            this.wpgParcelas.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdDetalhesParcelas)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdViewParcelas)).BeginInit();
            this.SuspendLayout();
            // 
            // wzdPrazo
            // 
            this.wzdPrazo.Controls.Add(this.wpgPlano);
            this.wzdPrazo.Controls.Add(this.wpgParcelas);
            this.wzdPrazo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wzdPrazo.Location = new System.Drawing.Point(0, 0);
            this.wzdPrazo.Name = "wzdPrazo";
            this.wzdPrazo.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.wpgPlano,
            this.wpgParcelas});
            this.wzdPrazo.Size = new System.Drawing.Size(600, 400);
            this.wzdPrazo.Text = "Pagamento a Prazo";
            this.wzdPrazo.WizardStyle = DevExpress.XtraWizard.WizardStyle.WizardAero;
            // 
            // wpgPlano
            // 
            this.wpgPlano.Controls.Add(this.grdPlanoPagamento);
            this.wpgPlano.Controls.Add(this.pnlTotais);
            this.wpgPlano.Name = "wpgPlano";
            this.wpgPlano.Size = new System.Drawing.Size(540, 238);
            this.wpgPlano.Text = "Plano de Pagamento";
            this.wpgPlano.PageValidating += new DevExpress.XtraWizard.WizardPageValidatingEventHandler(this.CarregarPlano);
            // 
            // grdPlanoPagamento
            // 
            this.grdPlanoPagamento.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdPlanoPagamento.Location = new System.Drawing.Point(0, 0);
            this.grdPlanoPagamento.MainView = this.grdViewPlanoPagamento;
            this.grdPlanoPagamento.Name = "grdPlanoPagamento";
            this.grdPlanoPagamento.Size = new System.Drawing.Size(540, 188);
            this.grdPlanoPagamento.TabIndex = 0;
            this.grdPlanoPagamento.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grdViewPlanoPagamento});
            // 
            // grdViewPlanoPagamento
            // 
            this.grdViewPlanoPagamento.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDescricao,
            this.colNuCondicao,
            this.colValorPlano});
            this.grdViewPlanoPagamento.GridControl = this.grdPlanoPagamento;
            this.grdViewPlanoPagamento.Name = "grdViewPlanoPagamento";
            this.grdViewPlanoPagamento.OptionsBehavior.Editable = false;
            this.grdViewPlanoPagamento.OptionsBehavior.ReadOnly = true;
            this.grdViewPlanoPagamento.OptionsView.ShowGroupPanel = false;
            // 
            // colDescricao
            // 
            this.colDescricao.Caption = "Descrição";
            this.colDescricao.FieldName = "Descricao";
            this.colDescricao.Name = "colDescricao";
            this.colDescricao.Visible = true;
            this.colDescricao.VisibleIndex = 0;
            this.colDescricao.Width = 300;
            // 
            // colNuCondicao
            // 
            this.colNuCondicao.Caption = "Parcelas";
            this.colNuCondicao.FieldName = "NuCondicao";
            this.colNuCondicao.MaxWidth = 80;
            this.colNuCondicao.MinWidth = 80;
            this.colNuCondicao.Name = "colNuCondicao";
            this.colNuCondicao.Visible = true;
            this.colNuCondicao.VisibleIndex = 1;
            this.colNuCondicao.Width = 80;
            // 
            // colValorPlano
            // 
            this.colValorPlano.Caption = "Valor";
            this.colValorPlano.DisplayFormat.FormatString = "c2";
            this.colValorPlano.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colValorPlano.FieldName = "Valor";
            this.colValorPlano.MaxWidth = 120;
            this.colValorPlano.MinWidth = 120;
            this.colValorPlano.Name = "colValorPlano";
            this.colValorPlano.Visible = true;
            this.colValorPlano.VisibleIndex = 2;
            this.colValorPlano.Width = 120;
            // 
            // pnlTotais
            // 
            this.pnlTotais.Controls.Add(this.lblValorTotal);
            this.pnlTotais.Controls.Add(this.lblSaldoReceber);
            this.pnlTotais.Controls.Add(this.lblTituloValorTotal);
            this.pnlTotais.Controls.Add(this.lblTituloSaldoReceber);
            this.pnlTotais.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlTotais.Location = new System.Drawing.Point(0, 188);
            this.pnlTotais.Name = "pnlTotais";
            this.pnlTotais.Size = new System.Drawing.Size(540, 50);
            this.pnlTotais.TabIndex = 1;
            // 
            // lblValorTotal
            // 
            this.lblValorTotal.Location = new System.Drawing.Point(110, 5);
            this.lblValorTotal.Name = "lblValorTotal";
            this.lblValorTotal.Size = new System.Drawing.Size(100, 15);
            this.lblValorTotal.TabIndex = 0;
            this.lblValorTotal.Text = "0,00";
            this.lblValorTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblSaldoReceber
            // 
            this.lblSaldoReceber.Location = new System.Drawing.Point(110, 27);
            this.lblSaldoReceber.Name = "lblSaldoReceber";
            this.lblSaldoReceber.Size = new System.Drawing.Size(100, 15);
            this.lblSaldoReceber.TabIndex = 1;
            this.lblSaldoReceber.Text = "0,00";
            // 
            // lblTituloValorTotal
            // 
            this.lblTituloValorTotal.AutoSize = true;
            this.lblTituloValorTotal.Location = new System.Drawing.Point(5, 5);
            this.lblTituloValorTotal.Name = "lblTituloValorTotal";
            this.lblTituloValorTotal.Size = new System.Drawing.Size(64, 13);
            this.lblTituloValorTotal.TabIndex = 2;
            this.lblTituloValorTotal.Text = "Valor Total:";
            // 
            // lblTituloSaldoReceber
            // 
            this.lblTituloSaldoReceber.AutoSize = true;
            this.lblTituloSaldoReceber.Location = new System.Drawing.Point(5, 27);
            this.lblTituloSaldoReceber.Name = "lblTituloSaldoReceber";
            this.lblTituloSaldoReceber.Size = new System.Drawing.Size(92, 13);
            this.lblTituloSaldoReceber.TabIndex = 3;
            this.lblTituloSaldoReceber.Text = "Saldo a Receber:";
            // 
            // wpgParcelas
            // 
            this.wpgParcelas.Controls.Add(this.grdDetalhesParcelas);
            this.wpgParcelas.Name = "wpgParcelas";
            this.wpgParcelas.Size = new System.Drawing.Size(540, 238);
            this.wpgParcelas.Text = "Parcelas";
            this.wpgParcelas.PageValidating += new DevExpress.XtraWizard.WizardPageValidatingEventHandler(this.frmPrazo_Finish);
            this.wpgParcelas.PageInit += new System.EventHandler(this.wzdPrazo_FinishClick);
            // 
            // grdDetalhesParcelas
            // 
            this.grdDetalhesParcelas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdDetalhesParcelas.Location = new System.Drawing.Point(0, 0);
            this.grdDetalhesParcelas.MainView = this.grdViewParcelas;
            this.grdDetalhesParcelas.Name = "grdDetalhesParcelas";
            this.grdDetalhesParcelas.Size = new System.Drawing.Size(540, 238);
            this.grdDetalhesParcelas.TabIndex = 0;
            this.grdDetalhesParcelas.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grdViewParcelas});
            // 
            // grdViewParcelas
            // 
            this.grdViewParcelas.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colVencimento,
            this.colPlano,
            this.colTipoTitulo,
            this.colValor});
            this.grdViewParcelas.GridControl = this.grdDetalhesParcelas;
            this.grdViewParcelas.Name = "grdViewParcelas";
            this.grdViewParcelas.OptionsBehavior.Editable = false;
            this.grdViewParcelas.OptionsBehavior.ReadOnly = true;
            this.grdViewParcelas.OptionsView.ShowGroupPanel = false;
            // 
            // colVencimento
            // 
            this.colVencimento.Caption = "Vencimento";
            this.colVencimento.FieldName = "dtVencimento";
            this.colVencimento.MaxWidth = 90;
            this.colVencimento.MinWidth = 90;
            this.colVencimento.Name = "colVencimento";
            this.colVencimento.Visible = true;
            this.colVencimento.VisibleIndex = 0;
            this.colVencimento.Width = 90;
            // 
            // colPlano
            // 
            this.colPlano.Caption = "Plano";
            this.colPlano.FieldName = "idPlanoPagamento.Descricao";
            this.colPlano.Name = "colPlano";
            this.colPlano.Visible = true;
            this.colPlano.VisibleIndex = 1;
            // 
            // colTipoTitulo
            // 
            this.colTipoTitulo.Caption = "Tipo";
            this.colTipoTitulo.FieldName = "tipoTitulo.Descricao";
            this.colTipoTitulo.MaxWidth = 120;
            this.colTipoTitulo.MinWidth = 120;
            this.colTipoTitulo.Name = "colTipoTitulo";
            this.colTipoTitulo.Visible = true;
            this.colTipoTitulo.VisibleIndex = 2;
            this.colTipoTitulo.Width = 120;
            // 
            // colValor
            // 
            this.colValor.Caption = "Valor";
            this.colValor.DisplayFormat.FormatString = "c2";
            this.colValor.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colValor.FieldName = "Valor";
            this.colValor.MaxWidth = 120;
            this.colValor.MinWidth = 120;
            this.colValor.Name = "colValor";
            this.colValor.Visible = true;
            this.colValor.VisibleIndex = 3;
            this.colValor.Width = 120;
            // 
            // frmPrazo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 400);
            this.Controls.Add(this.wzdPrazo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPrazo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Pagamento a Prazo";
            ((System.ComponentModel.ISupportInitialize)(this.wzdPrazo)).EndInit();
            this.wzdPrazo.ResumeLayout(false);
            this.wpgPlano.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdPlanoPagamento)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdViewPlanoPagamento)).EndInit();
            this.pnlTotais.ResumeLayout(false);
            this.pnlTotais.PerformLayout();
            this.wpgParcelas.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdDetalhesParcelas)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdViewParcelas)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
