/*
 * A keyboard-driven product lookup dialog. Typed letters, digits and spaces build up in a label
 * that serves as the search text. Enter runs an NHibernate criteria query over products and shows
 * the matches in a read-only grid. Moving the grid focus fills labels with the focused product's
 * description, unit and price. Enter on the grid stores the chosen row in Produto and closes with
 * OK, Escape closes with Cancel, and F5 reruns the search, syncing data first when Ctrl is held.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NHibernate;
using NHibernate.Criterion;
using System.Drawing;
using Singletons;
using zalviBex.Modelos;
using zalviBex.Util;


namespace zalviBex
{
    /// <summary>
    /// A borderless form drawn over a background picture. KeyPreview lets its own key handlers see
    /// keystrokes before the grid does.
    /// </summary>
    public class frmProdutos : DevExpress.XtraEditors.XtraForm
    {
        private System.Windows.Forms.PictureBox picProdutos;
        private DevExpress.XtraGrid.GridControl gcProduto;
        private DevExpress.XtraGrid.Views.Grid.GridView gvProdutos;
        private DevExpress.XtraGrid.Columns.GridColumn colCodigo;
        private DevExpress.XtraGrid.Columns.GridColumn colDescricao;
        private DevExpress.XtraGrid.Columns.GridColumn colEstoque;
        private DevExpress.XtraGrid.Columns.GridColumn colEstoqueGlobal;
        private DevExpress.XtraGrid.Columns.GridColumn colPreco;
        private System.Windows.Forms.FlowLayoutPanel panel_Botoes;
        private System.Windows.Forms.Button btnCancelar;
        private System.Windows.Forms.Label lblDescricao;
        private System.Windows.Forms.Label lblEstoque;
        private System.Windows.Forms.Label lblUnidade;
        private System.Windows.Forms.Label lblPreco;
        private System.Windows.Forms.Label txtFiltrar;

        /// <summary>
        /// Set only when Enter is pressed on a non-empty grid, and read by the caller after an OK
        /// result.
        /// </summary>
        public zalviBex.Modelos.Produto Produto = null;
        /// <summary>
        /// Session that loaded the rows now bound to the grid; each search replaces it and Dispose
        /// releases it.
        /// </summary>
        private ISession sessao;

        private System.ComponentModel.IContainer components = null;

        public frmProdutos()
        {
            InitializeComponent();
            CarregarLayout();
        }

        /// <summary>
        /// Making the picture box the parent lets the transparent background show the picture.
        /// Locations become relative to the picture box, which fills the form from (0,0), so
        /// positions stay the same.
        /// </summary>
        private void TornarTransparente(Control c)
        {
            c.Parent = picProdutos;
            c.BackColor = Color.Transparent;
        }

        /// <summary>
        /// Replaces the designer image with the configured layout image and sizes the client area
        /// to the configured resolution. Image.FromFile throws if the file is missing, which fails
        /// the constructor.
        /// </summary>
        public void CarregarLayout()
        {
            picProdutos.Image = Image.FromFile(Info.Layout.ImagemConsultaProduto);

            this.ClientSize = new System.Drawing.Size(Info.Layout.ResolucaoW, Info.Layout.ResolucaoH);

            Controls.Add(gcProduto);
            Controls.Add(txtFiltrar);
            Controls.Add(lblDescricao);
            Controls.Add(lblEstoque);
            Controls.Add(lblUnidade);
            Controls.Add(lblPreco);

            TornarTransparente(panel_Botoes);
            TornarTransparente(lblDescricao);
            TornarTransparente(lblUnidade);
            TornarTransparente(lblPreco);
            TornarTransparente(lblEstoque);
            TornarTransparente(txtFiltrar);
        }

        private void frmProdutos_Load(object sender, EventArgs e)
        {
            ActiveControl = txtFiltrar;
        }

        private void txtFiltrar_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                BuscarProdutos();
            }
        }

        public void BuscarProdutos()
        {
            // The last search's session stays open while its rows are shown (a row's unit loads
            // on focus) and closes with the next search or the form.
            if (sessao != null) sessao.Dispose();
            sessao = AppInfo.ConexaoLocal.Factory.OpenSession();
            ICriteria criterio = sessao.CreateCriteria<Modelos.Produto>();
            int ID;

            // Matches an exact barcode or a description containing the text anywhere. For "123"
            // the Id = 123 test is also added below, while "cafe" gets none because it does not
            // parse. An empty filter becomes LIKE '%%', which matches every product with a
            // non-null description.
            var vp = Restrictions.Or(Restrictions.Eq("CodigoBarra", txtFiltrar.Text), Restrictions.Like("Descricao", txtFiltrar.Text, MatchMode.Anywhere));

            if (int.TryParse(txtFiltrar.Text, out ID))
                criterio.Add(Restrictions.Or(vp, Restrictions.Eq("Id", ID)));
            else
                criterio.Add(vp);

            // Unbinding before the query makes an empty result leave the grid blank rather than
            // showing the previous list.
            gcProduto.DataSource = null;

            var produtos = criterio.List<zalviBex.Modelos.Produto>();

            // The detail labels are cleared because no row will gain focus to refill them.
            if (produtos.Count == 0)
            {
                lblDescricao.Text = "";
                lblEstoque.Text = "";
                lblUnidade.Text = "";
                lblPreco.Text = "";
                MessageBox.Show("Nenhum resultado!");
                ActiveControl = txtFiltrar;
            }
            else
            {
                gcProduto.DataSource = produtos;
                gcProduto.Focus();
            }
        }

        private void gvProdutos_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Back)
            {
                txtFiltrar.Focus();
            }
            else if (e.KeyCode == Keys.Enter)
            {
                // With no rows the dialog still closes with OK, and Produto keeps its previous
                // value.
                if (gvProdutos.RowCount > 0)
                {
                    Produto = (zalviBex.Modelos.Produto)gvProdutos.GetRow(gvProdutos.GetSelectedRows()[0]);
                }

                this.DialogResult = DialogResult.OK;
            }
        }

        private void gvProdutos_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
        }

        private void frmProdutos_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
            }
            else if (e.KeyCode == Keys.F5)
            {
                // This is an exact comparison: Ctrl alone triggers a sync, while plain F5 or
                // Ctrl+Shift+F5 only reruns the search.
                if (Control.ModifierKeys == Keys.Control)
                {
                    Splash.ExibirPainel("Atualizando os produtos...");
                    // The finally closes the splash even if the sync throws; the exception then
                    // skips the search and the message.
                    try
                    {
                        SincronizacaoUtil.SincronizarDados();
                    }
                    finally
                    {
                        Splash.FecharPainel();
                    }
                }

                BuscarProdutos();
                DialogResult resultado = MessageBox.Show("Lista de produtos atualizada.", "Produtos", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (e.KeyCode == Keys.Enter)
            {
                // With KeyPreview this runs before the grid's KeyDown, so Enter on the grid is
                // left to gvProdutos_KeyDown to pick a row.
                if (ActiveControl != gcProduto)
                {
                    BuscarProdutos();
                }
            }
        }

        private void gvProdutos_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs a)
        {
            Modelos.Produto p = (Modelos.Produto)gvProdutos.GetRow(a.FocusedRowHandle);

            if (p != null)
            {
                lblDescricao.Text = Convert.ToString(p.Descricao);
                lblUnidade.Text = (p.Unidade != null ? p.Unidade.Sigla : "");

                decimal preco = p.ValorVenda;
                // N2 gives two decimals with group separators, e.g. 1234.5 shows as 1,234.50 under
                // an en-US culture.
                lblPreco.Text = preco.ToString("N2");
            }
        }

        private void frmProdutos_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Backspace arrives here as character 8. It trims one character from the filter and
            // leaves empty text unchanged.
            if (e.KeyChar == (char)Keys.Back)
            {
                if (!string.IsNullOrEmpty(txtFiltrar.Text))
                    txtFiltrar.Text = txtFiltrar.Text.Substring(0, txtFiltrar.Text.Length - 1);

                ActiveControl = txtFiltrar;
            }
            else if (char.IsLetterOrDigit(e.KeyChar) || e.KeyChar == ' ')
            {
                // Letters are lowercased before being appended, so typing "A" adds "a";
                // punctuation is ignored.
                txtFiltrar.Text = txtFiltrar.Text + e.KeyChar.ToString().ToLower();
                ActiveControl = txtFiltrar;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && (sessao != null)) sessao.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires the grid and form key events and sets KeyPreview, which the keyboard handlers
        /// above depend on.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmProdutos));
            this.picProdutos = new System.Windows.Forms.PictureBox();
            this.gcProduto = new DevExpress.XtraGrid.GridControl();
            this.gvProdutos = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colCodigo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDescricao = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEstoque = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEstoqueGlobal = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPreco = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panel_Botoes = new System.Windows.Forms.FlowLayoutPanel();
            this.btnCancelar = new System.Windows.Forms.Button();
            this.lblDescricao = new System.Windows.Forms.Label();
            this.lblEstoque = new System.Windows.Forms.Label();
            this.lblUnidade = new System.Windows.Forms.Label();
            this.lblPreco = new System.Windows.Forms.Label();
            this.txtFiltrar = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picProdutos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcProduto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvProdutos)).BeginInit();
            this.panel_Botoes.SuspendLayout();
            this.SuspendLayout();
            // 
            // picProdutos
            // 
            this.picProdutos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picProdutos.Image = ImageResources.CONSULTA;
            this.picProdutos.Location = new System.Drawing.Point(0, 0);
            this.picProdutos.Name = "picProdutos";
            this.picProdutos.Size = new System.Drawing.Size(800, 600);
            this.picProdutos.TabIndex = 0;
            this.picProdutos.TabStop = false;
            // 
            // gcProduto
            // 
            this.gcProduto.Location = new System.Drawing.Point(20, 60);
            this.gcProduto.MainView = this.gvProdutos;
            this.gcProduto.Name = "gcProduto";
            this.gcProduto.Size = new System.Drawing.Size(760, 380);
            this.gcProduto.TabIndex = 1;
            this.gcProduto.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvProdutos});
            // 
            // gvProdutos
            // 
            this.gvProdutos.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colCodigo,
            this.colDescricao,
            this.colEstoque,
            this.colEstoqueGlobal,
            this.colPreco});
            this.gvProdutos.GridControl = this.gcProduto;
            this.gvProdutos.Name = "gvProdutos";
            this.gvProdutos.OptionsBehavior.Editable = false;
            this.gvProdutos.OptionsBehavior.ReadOnly = true;
            this.gvProdutos.OptionsView.ShowGroupPanel = false;
            this.gvProdutos.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gvProdutos_SelectionChanged);
            this.gvProdutos.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvProdutos_FocusedRowChanged);
            this.gvProdutos.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gvProdutos_KeyDown);
            // 
            // colCodigo
            // 
            this.colCodigo.Name = "colCodigo";
            this.colCodigo.FieldName = "Id";
            this.colCodigo.MinWidth = 70;
            this.colCodigo.Caption = "Código";
            this.colCodigo.Visible = true;
            this.colCodigo.VisibleIndex = 0;
            this.colCodigo.Width = 70;
            // 
            // colDescricao
            // 
            this.colDescricao.Name = "colDescricao";
            this.colDescricao.FieldName = "Descricao";
            this.colDescricao.Caption = "Descrição";
            this.colDescricao.Visible = true;
            this.colDescricao.VisibleIndex = 1;
            this.colDescricao.Width = 290;
            // 
            // colEstoque
            // 
            this.colEstoque.Name = "estoque";
            this.colEstoque.FieldName = "estoque";
            this.colEstoque.MinWidth = 100;
            this.colEstoque.Caption = "Estoque";
            this.colEstoque.Visible = true;
            this.colEstoque.VisibleIndex = 2;
            this.colEstoque.Width = 100;
            // 
            // colEstoqueGlobal
            // 
            this.colEstoqueGlobal.Name = "estoqueGlobal";
            this.colEstoqueGlobal.FieldName = "estoqueGlobal";
            this.colEstoqueGlobal.MinWidth = 100;
            this.colEstoqueGlobal.Caption = "Estoque G";
            this.colEstoqueGlobal.Visible = true;
            this.colEstoqueGlobal.VisibleIndex = 3;
            this.colEstoqueGlobal.Width = 100;
            // 
            // colPreco
            // 
            this.colPreco.Name = "precoBruto";
            this.colPreco.DisplayFormat.FormatString = "N2";
            this.colPreco.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colPreco.FieldName = "ValorVenda";
            this.colPreco.MinWidth = 100;
            this.colPreco.Caption = "Preço";
            this.colPreco.Visible = true;
            this.colPreco.VisibleIndex = 4;
            this.colPreco.Width = 100;
            // 
            // panel_Botoes
            // 
            this.panel_Botoes.BackColor = System.Drawing.Color.Transparent;
            this.panel_Botoes.Controls.Add(this.btnCancelar);
            this.panel_Botoes.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.panel_Botoes.Location = new System.Drawing.Point(20, 540);
            this.panel_Botoes.Name = "panel_Botoes";
            this.panel_Botoes.Size = new System.Drawing.Size(760, 46);
            this.panel_Botoes.TabIndex = 2;
            // 
            // btnCancelar
            // 
            this.btnCancelar.BackColor = System.Drawing.Color.Transparent;
            this.btnCancelar.FlatAppearance.BorderSize = 0;
            this.btnCancelar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancelar.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancelar.ForeColor = System.Drawing.Color.White;
            this.btnCancelar.Image = ImageResources.Cancelar_24x24;
            this.btnCancelar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancelar.Location = new System.Drawing.Point(567, 3);
            this.btnCancelar.Margin = new System.Windows.Forms.Padding(3);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new System.Drawing.Size(190, 40);
            this.btnCancelar.TabIndex = 0;
            this.btnCancelar.TabStop = false;
            this.btnCancelar.Text = "Esc - Cancelar";
            this.btnCancelar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancelar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCancelar.UseVisualStyleBackColor = false;
            // 
            // lblDescricao
            // 
            this.lblDescricao.Location = new System.Drawing.Point(20, 450);
            this.lblDescricao.Name = "lblDescricao";
            this.lblDescricao.Size = new System.Drawing.Size(540, 20);
            this.lblDescricao.TabIndex = 3;
            // 
            // lblEstoque
            // 
            this.lblEstoque.Location = new System.Drawing.Point(20, 480);
            this.lblEstoque.Name = "lblEstoque";
            this.lblEstoque.Size = new System.Drawing.Size(150, 20);
            this.lblEstoque.TabIndex = 4;
            // 
            // lblUnidade
            // 
            this.lblUnidade.Location = new System.Drawing.Point(200, 480);
            this.lblUnidade.Name = "lblUnidade";
            this.lblUnidade.Size = new System.Drawing.Size(100, 20);
            this.lblUnidade.TabIndex = 5;
            // 
            // lblPreco
            // 
            this.lblPreco.Location = new System.Drawing.Point(580, 450);
            this.lblPreco.Name = "lblPreco";
            this.lblPreco.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lblPreco.Size = new System.Drawing.Size(200, 20);
            this.lblPreco.TabIndex = 6;
            // 
            // txtFiltrar
            // 
            this.txtFiltrar.Location = new System.Drawing.Point(20, 20);
            this.txtFiltrar.Name = "txtFiltrar";
            this.txtFiltrar.Size = new System.Drawing.Size(760, 25);
            this.txtFiltrar.TabIndex = 7;
            // 
            // frmProdutos
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.txtFiltrar);
            this.Controls.Add(this.lblPreco);
            this.Controls.Add(this.lblUnidade);
            this.Controls.Add(this.lblEstoque);
            this.Controls.Add(this.lblDescricao);
            this.Controls.Add(this.panel_Botoes);
            this.Controls.Add(this.gcProduto);
            this.Controls.Add(this.picProdutos);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "frmProdutos";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmProdutos";
            this.Load += new System.EventHandler(this.frmProdutos_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmProdutos_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmProdutos_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this.picProdutos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcProduto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvProdutos)).EndInit();
            this.panel_Botoes.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
