namespace zalviBex
{
    partial class frmClientes
    {
        /// <summary>
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código gerado pelo Windows Form Designer

        /// <summary>
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmClientes));
            this.picCaminhoImagem = new System.Windows.Forms.PictureBox();
            this.txtBusca = new System.Windows.Forms.Label();
            this.lblNome = new System.Windows.Forms.Label();
            this.lblCpfCnpj = new System.Windows.Forms.Label();
            this.lblEmail = new System.Windows.Forms.Label();
            this.grdDados = new DevExpress.XtraGrid.GridControl();
            this.grdViewDados = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNome = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEmail = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.picCaminhoImagem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDados)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdViewDados)).BeginInit();
            this.SuspendLayout();
            // 
            // picCaminhoImagem
            // 
            this.picCaminhoImagem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picCaminhoImagem.Location = new System.Drawing.Point(12, 12);
            this.picCaminhoImagem.Name = "picCaminhoImagem";
            this.picCaminhoImagem.Size = new System.Drawing.Size(84, 80);
            this.picCaminhoImagem.TabIndex = 7;
            this.picCaminhoImagem.TabStop = false;
            // 
            // txtBusca
            // 
            this.txtBusca.AutoSize = true;
            this.txtBusca.Location = new System.Drawing.Point(106, 12);
            this.txtBusca.Name = "txtBusca";
            this.txtBusca.Size = new System.Drawing.Size(438, 17);
            this.txtBusca.TabIndex = 8;
            this.txtBusca.Text = "txtBusca";
            // 
            // lblNome
            // 
            this.lblNome.AutoSize = true;
            this.lblNome.Location = new System.Drawing.Point(106, 34);
            this.lblNome.Name = "lblNome";
            this.lblNome.Size = new System.Drawing.Size(41, 17);
            this.lblNome.TabIndex = 11;
            this.lblNome.Text = "lblNome";
            // 
            // lblCpfCnpj
            // 
            this.lblCpfCnpj.AutoSize = true;
            this.lblCpfCnpj.Location = new System.Drawing.Point(114, 75);
            this.lblCpfCnpj.Name = "lblCpfCnpj";
            this.lblCpfCnpj.Size = new System.Drawing.Size(41, 17);
            this.lblCpfCnpj.TabIndex = 12;
            this.lblCpfCnpj.Text = "lblCpfCnpj";
            // 
            // lblEmail
            // 
            this.lblEmail.AutoSize = true;
            this.lblEmail.Location = new System.Drawing.Point(287, 34);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(41, 17);
            this.lblEmail.TabIndex = 14;
            this.lblEmail.Text = "lblEmail";
            // 
            // grdDados
            // 
            this.grdDados.Location = new System.Drawing.Point(-1, 98);
            this.grdDados.MainView = this.grdViewDados;
            this.grdDados.Name = "grdDados";
            this.grdDados.Size = new System.Drawing.Size(553, 155);
            this.grdDados.TabIndex = 16;
            this.grdDados.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grdViewDados});
            // 
            // grdViewDados
            // 
            this.grdViewDados.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colId,
            this.colNome,
            this.colEmail});
            this.grdViewDados.GridControl = this.grdDados;
            this.grdViewDados.Name = "grdViewDados";
            this.grdViewDados.OptionsBehavior.Editable = false;
            this.grdViewDados.OptionsBehavior.ReadOnly = true;
            this.grdViewDados.OptionsView.ShowGroupPanel = false;
            this.grdViewDados.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.grdViewDados_FocusedRowChanged);
            // 
            // colId
            // 
            this.colId.Caption = "CODIGO";
            this.colId.FieldName = "Id";
            this.colId.Name = "colId";
            this.colId.Visible = true;
            this.colId.VisibleIndex = 0;
            this.colId.Width = 70;
            // 
            // colNome
            // 
            this.colNome.Caption = "NOME";
            this.colNome.FieldName = "RazaoSocial";
            this.colNome.Name = "colNome";
            this.colNome.Visible = true;
            this.colNome.VisibleIndex = 1;
            this.colNome.Width = 297;
            // 
            // colEmail
            // 
            this.colEmail.Caption = "E-MAIL";
            this.colEmail.FieldName = "Email";
            this.colEmail.Name = "colEmail";
            this.colEmail.Visible = true;
            this.colEmail.VisibleIndex = 2;
            this.colEmail.Width = 163;
            // 
            // frmClientes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(551, 251);
            this.Controls.Add(this.grdDados);
            this.Controls.Add(this.lblEmail);
            this.Controls.Add(this.lblCpfCnpj);
            this.Controls.Add(this.lblNome);
            this.Controls.Add(this.txtBusca);
            this.Controls.Add(this.picCaminhoImagem);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "frmClientes";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmClientes";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmClientes_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmClientes_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this.picCaminhoImagem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDados)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdViewDados)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox picCaminhoImagem;
        private System.Windows.Forms.Label txtBusca;
        private System.Windows.Forms.Label lblNome;
        private System.Windows.Forms.Label lblCpfCnpj;
        private System.Windows.Forms.Label lblEmail;
        private DevExpress.XtraGrid.GridControl grdDados;
        private DevExpress.XtraGrid.Views.Grid.GridView grdViewDados;
        private DevExpress.XtraGrid.Columns.GridColumn colId;
        private DevExpress.XtraGrid.Columns.GridColumn colNome;
        private DevExpress.XtraGrid.Columns.GridColumn colEmail;

    }
}
