/*
 * Runs a two-page wizard that splits the current sale's receivable balance into dated instalments.
 * The constructor takes the payments already recorded, works out the total and the balance left
 * after the down payment, and lists every payment plan. Leaving the plan page stores the selected
 * plan in dPlanoPagamento. Opening the instalments page reads that plan to rebuild and show
 * ListaParcelas, and leaving that page checks the sum due after today against the customer's
 * credit. Finish and Cancel set the dialog result.
 */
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
using zalviBex.Enums;
using zalviBex.Util;
using zalviBex.ExcecoesPersonalizadas;
using DevExpress.XtraWizard;

namespace zalviBex
{
    public class frmPrazo : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Net value of the sale in frmCaixa, read once in the constructor; GerarParcelas compares
        /// against it to find the rounding left over.
        /// </summary>
        private decimal m_dValorTotal;
        /// <summary>
        /// Total minus down payment: the amount shared out among the dated instalments.
        /// </summary>
        private decimal m_dSaldoReceber;
        /// <summary>
        /// Payments already recorded for the sale, from which the down payment is summed; the
        /// constructor replaces this empty list with its argument.
        /// </summary>
        private List<VendaPag> m_lstVendaPag = new List<VendaPag>();
        /// <summary>
        /// Plan chosen on the first page. It stays null until CarregarPlano runs forward, and while
        /// it is null GerarParcelas leaves the list and grid empty.
        /// </summary>
        private zalviBex.Modelos.PlanoPagamento dPlanoPagamento;

        /// <summary>
        /// Result of the wizard, cleared and refilled by GerarParcelas each time the instalments
        /// page initialises.
        /// </summary>
        public List<VendaPag> ListaParcelas = new List<VendaPag>();

        public frmPrazo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Parcelamento da venda atual: o saldo a receber é o total menos os pagamentos já
        /// lançados (a entrada); os planos vêm do cadastro.
        /// </summary>
        public frmPrazo(List<VendaPag> parcelas) : this()
        {
            m_lstVendaPag = parcelas;
            m_dValorTotal = frmCaixa.Instancia.Venda.ValorLiquido;
            // E.g. a net value of 100.00 with 20.00 already paid in non-Duplicata titles leaves
            // 80.00 to receive.
            m_dSaldoReceber = m_dValorTotal - RetornaValorEntrada();
            lblValorTotal.Text = m_dValorTotal.ToString("N2");
            lblSaldoReceber.Text = m_dSaldoReceber.ToString("N2");
            grdPlanoPagamento.DataSource = AppInfo.ConexaoLocal.Sessao.QueryOver<zalviBex.Modelos.PlanoPagamento>().List();
        }

        #region Validacao Passos

        private void CarregarPlano(object sender, WizardPageValidatingEventArgs e)
        {
            if (e.Direction == Direction.Forward)
            {
                // Takes the object behind the first selected row handle. An empty plan grid keeps
                // the wizard on this page, and moving backward skips the check.
                if (this.grdViewPlanoPagamento.RowCount > 0) dPlanoPagamento = this.grdViewPlanoPagamento.GetRow(this.grdViewPlanoPagamento.GetSelectedRows()[0])
                                                as zalviBex.Modelos.PlanoPagamento;
                else e.Valid = false;
            }
        }

        private void GerarParcelas(object sender, EventArgs e)
        {
            // Rebuilt from scratch so that revisiting the page does not add the entries twice.
            ListaParcelas.Clear();

            // Unbinds the grid while the list is rebuilt; it stays empty if no plan was chosen.
            this.grdDetalhesParcelas.DataSource = null;

            if (this.dPlanoPagamento != null)
            {
                VendaPag vp;
                DateTime dtFinal;

                // A single-condition plan gets one entry for the whole balance still to be
                // received.
                if (dPlanoPagamento.QuantidadeParcelas == 1)
                {
                    vp = new zalviBex.Modelos.VendaPag();
                    vp.ValorInformado = m_dSaldoReceber;
                    vp.ValorPago = m_dSaldoReceber;
                    dtFinal = DateTime.Today;
                    vp.DataVencimento = dtFinal.AddDays(dPlanoPagamento.IntervaloDias);
                    // Gets the first Duplicata title found, or null if there is none. In this
                    // branch the list holds only the balance, with no down payment entry and no
                    // residual adjustment.
                    vp.Titulo = AppInfo.ConexaoLocal.Sessao.QueryOver<zalviBex.Modelos.Titulo>().Where(t => t.TipoTitulo == TipoTituloEnum.Duplicata).Take(1).SingleOrDefault();

                    ListaParcelas.Add(vp);
                }
                else
                {
                    decimal vlEntrada = RetornaValorEntrada();

                    if (vlEntrada > 0)
                    {
                        vp = new zalviBex.Modelos.VendaPag();
                        vp.ValorInformado = vlEntrada;
                        vp.ValorPago = vlEntrada;
                        vp.DataVencimento = DateTime.Today;
                        // Dated today, so ValidarLimiteCredito, which counts only later due dates,
                        // leaves this entry out.
                        vp.Titulo = AppInfo.ConexaoLocal.Sessao.QueryOver<zalviBex.Modelos.Titulo>().Where(t => t.TipoTitulo == TipoTituloEnum.Duplicata).Take(1).SingleOrDefault();

                        ListaParcelas.Add(vp);
                    }

                    // A down payment counts as one of the plan's QuantidadeParcelas entries. E.g.
                    // QuantidadeParcelas 4 with a down payment gives 3 dated instalments.
                    int parcelasPrazo = vlEntrada > 0 ? dPlanoPagamento.QuantidadeParcelas - 1 : dPlanoPagamento.QuantidadeParcelas;

                    // The guard avoids dividing by a count of zero or less. In that case the loop
                    // below makes no dated instalment.
                    decimal vlParcela = parcelasPrazo > 0 ? Global.Arredondar(m_dSaldoReceber / parcelasPrazo, 2, true) : m_dSaldoReceber;

                    for (int i = 1; i <= parcelasPrazo; i++)
                    {
                        vp = new zalviBex.Modelos.VendaPag();
                        vp.ValorPago = vlParcela;
                        vp.ValorInformado = vlParcela;
                        dtFinal = DateTime.Today;
                        // Due dates step by IntervaloDias days from today, e.g. 30 gives 30, 60,
                        // 90.
                        vp.DataVencimento = dtFinal.AddDays(dPlanoPagamento.IntervaloDias * i);

                        ListaParcelas.Add(vp);
                    }

                    // The sum includes the down payment entry, so comparing it with the full total
                    // exposes what rounding left over.
                    var ValorTotal = ListaParcelas.Sum(p => p.ValorInformado);

                    // E.g. total 100.00, no down payment, 3 instalments: if each share rounds to
                    // 33.33, the sum is 99.99 and the residual is 0.01. If each rounds to 33.34,
                    // the residual is -0.02.
                    decimal vlSaldoParcela = Global.Arredondar(m_dValorTotal - ValorTotal, 2, true);

                    // Needs at least one entry. With no down payment and QuantidadeParcelas of 0
                    // the list is empty and Last() throws.
                    ListaParcelas.Last().ValorInformado = (ListaParcelas.Last().ValorInformado + vlSaldoParcela);
                    ListaParcelas.Last().ValorPago = (ListaParcelas.Last().ValorPago + vlSaldoParcela);
                }

                // Holds back redrawing while the rebuilt list is bound.
                this.grdDetalhesParcelas.BeginUpdate();
                this.grdDetalhesParcelas.DataSource = ListaParcelas;
                this.grdDetalhesParcelas.EndUpdate();
            }
        }

        private void ValidarLimiteCredito(object sender, WizardPageValidatingEventArgs e)
        {
            if (e.Direction == Direction.Forward)
            {
                // When limit control is off, the page is accepted without any check.
                if (LimiteCreditoUtil.ControlarLimiteCredito())
                {
                    zalviBex.Modelos.Venda venda = frmCaixa.Instancia.Venda;
                    // Only the instalments still to be received (due after today) count toward the
                    // limit; the down payment is already paid.
                    decimal dValorDesejadoParcelas = ListaParcelas.Where(p => p.DataVencimento > DateTime.Today).Sum(o => o.ValorInformado);

                    zalviBex.Modelos.Correntista correntista = frmCaixa.Instancia.Venda.Cliente;

                    decimal dLimiteDisponivel = LimiteCreditoUtil.ConsultarSaldoCredito(correntista);

                    // E.g. 500.00 available and 600.00 wanted leave -100.00, which triggers the
                    // prompt. A result of zero or more passes with no message.
                    decimal dLimiteRestante = (dLimiteDisponivel - dValorDesejadoParcelas);

                    if (dLimiteRestante < 0)
                    {
                        string titulo = "CREDITO DISPONÍVEL: {0:c2}" + Environment.NewLine +
                            "SALDO DESEJADO: {1:c2}" + Environment.NewLine +
                            "SALDO RESTANTE EM LIMITE:{2:c2}" + Environment.NewLine +
                            "CONTINUAR CONSULTANDO LIMITE ?";

                        decimal dLimiteCredito = correntista.LimiteCredito;

                        // The three amounts are turned into currency strings before they go into
                        // the message text.
                        string retorno = string.Format(titulo, dLimiteDisponivel.ToString("c2"), dValorDesejadoParcelas.ToString("c2"), dLimiteRestante.ToString("c2"));

                        if (Verificar.Escolha(MensagemPadrao.RetornaMensagem(DispararExcecao.Atencao, retorno)) == false)
                        {
                            // Declining keeps the wizard on the instalments page, so the plan can
                            // be changed by going back.
                            e.Valid = false;
                            return;
                        }

                        // Going on over the limit needs a user allowed to release it.
                        if (!PermissaoUtil.SolicitarLiberacao(RotinaConst.LIBERAR_LIMITE_CREDITO_EXCEDIDO, retorno).Aplicar)
                        {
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
        /// Down payment is the sum of payments already recorded whose title is not a credit
        /// (Duplicata) title; 0 when there are none.
        /// </summary>
        private decimal RetornaValorEntrada()
        {
            // Each recorded payment needs a non-null Titulo here; an empty list gives 0.
            return m_lstVendaPag.Where(p => p.Titulo.TipoTitulo != TipoTituloEnum.Duplicata).Sum(p => p.ValorPago);
        }

        /// <summary>
        /// Concluir fecha o assistente com OK, depois de a página das parcelas validar o limite;
        /// Cancelar fecha com Cancel.
        /// </summary>
        private void wzdPrazo_Concluir(object sender, CancelEventArgs e)
        {
            // Setting DialogResult closes the form when it is shown as a dialog.
            DialogResult = DialogResult.OK;
        }

        private void wzdPrazo_Cancelar(object sender, CancelEventArgs e)
        {
            DialogResult = DialogResult.Cancel;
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

        /// <summary>
        /// Disposes the designer's component container together with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the wizard and wires its events. Plan page validation goes to CarregarPlano,
        /// instalments page init to GerarParcelas and its validation to ValidarLimiteCredito, and
        /// Finish and Cancel go to the two handlers. The instalment grid reads DataVencimento, the
        /// nested plan and title descriptions, and ValorInformado.
        /// </summary>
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
            this.wzdPrazo.FinishClick += new System.ComponentModel.CancelEventHandler(this.wzdPrazo_Concluir);
            this.wzdPrazo.CancelClick += new System.ComponentModel.CancelEventHandler(this.wzdPrazo_Cancelar);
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
            this.colNuCondicao.FieldName = "QuantidadeParcelas";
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
            this.colValorPlano.FieldName = "ValorParcela";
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
            this.wpgParcelas.PageValidating += new DevExpress.XtraWizard.WizardPageValidatingEventHandler(this.ValidarLimiteCredito);
            this.wpgParcelas.PageInit += new System.EventHandler(this.GerarParcelas);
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
            this.colVencimento.FieldName = "DataVencimento";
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
            this.colTipoTitulo.FieldName = "Titulo.Descricao";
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
            this.colValor.FieldName = "ValorInformado";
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
