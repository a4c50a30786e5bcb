using System;
using System.Windows.Forms;

namespace zalviBex
{
    partial class frmMenuPrincipal 
        
    {
        private DevExpress.XtraEditors.SimpleButton btnNFe;

        #region Windows Form Designer generated code
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private System.Windows.Forms.Label lb_terminal;
        private System.Windows.Forms.Label lb_atendente_atual;
        private System.Windows.Forms.Label lb_data;
        private System.Windows.Forms.Label lb_hora;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label9;
        private DevExpress.XtraEditors.SimpleButton btnRetaguarda;
        private DevExpress.XtraEditors.SimpleButton btnSuprimento;
        private DevExpress.XtraEditors.SimpleButton btnSangria;
        private DevExpress.XtraEditors.SimpleButton btnSincronizacao;
        private DevExpress.XtraEditors.SimpleButton btnRelatorios;
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
        if (disposing && (this.components != null)) {
        this.components.Dispose();
        }
        base.Dispose(disposing);
        }
        
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMenuPrincipal));
        this.btnNFe = new DevExpress.XtraEditors.SimpleButton();
        this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
        this.label4 = new System.Windows.Forms.Label();
        this.lb_atendente_atual = new System.Windows.Forms.Label();
        this.lb_data = new System.Windows.Forms.Label();
        this.lb_hora = new System.Windows.Forms.Label();
        this.lb_terminal = new System.Windows.Forms.Label();
        this.label9 = new System.Windows.Forms.Label();
        this.btnSincronizacao = new DevExpress.XtraEditors.SimpleButton();
        this.btnSangria = new DevExpress.XtraEditors.SimpleButton();
        this.btnRetaguarda = new DevExpress.XtraEditors.SimpleButton();
        this.btnRelatorios = new DevExpress.XtraEditors.SimpleButton();
        this.btnSuprimento = new DevExpress.XtraEditors.SimpleButton();
        ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
        this.groupControl1.SuspendLayout();
        this.SuspendLayout();
        // 
        // btnNFe
        // 
        this.btnNFe.AutoSizeInLayoutControl = true;
        this.btnNFe.Cursor = System.Windows.Forms.Cursors.Default;
        this.btnNFe.Image = global::zalviBex.Properties.Resources.sefaz32x32;
        this.btnNFe.ImageAlignment = System.Drawing.ContentAlignment.TopRight;
        this.btnNFe.Location = new System.Drawing.Point(109, 12);
        this.btnNFe.LookAndFeel.UseDefaultLookAndFeel = false;
        this.btnNFe.LookAndFeel.UseWindowsXPTheme = true;
        this.btnNFe.Name = "btnNFe";
        this.btnNFe.Size = new System.Drawing.Size(103, 44);
        this.btnNFe.TabIndex = 3;
        this.btnNFe.Text = "F7 Nfe";
        this.btnNFe.TextLocation = DevExpress.XtraEditors.Locations.Top;
        this.btnNFe.Click += new System.EventHandler(this.btnNFe_Click);
        // 
        // groupControl1
        // 
        this.groupControl1.Controls.Add(this.label4);
        this.groupControl1.Controls.Add(this.lb_atendente_atual);
        this.groupControl1.Controls.Add(this.lb_data);
        this.groupControl1.Controls.Add(this.lb_hora);
        this.groupControl1.Controls.Add(this.lb_terminal);
        this.groupControl1.Controls.Add(this.label9);
        this.groupControl1.Location = new System.Drawing.Point(12, 182);
        this.groupControl1.Name = "groupControl1";
        this.groupControl1.Size = new System.Drawing.Size(199, 108);
        this.groupControl1.TabIndex = 100;
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Location = new System.Drawing.Point(41, 69);
        this.label4.Name = "label4";
        this.label4.Size = new System.Drawing.Size(19, 13);
        this.label4.TabIndex = 5;
        this.label4.Text = "N/A";
        // 
        // lb_atendente_atual
        // 
        this.lb_atendente_atual.AutoSize = true;
        this.lb_atendente_atual.Location = new System.Drawing.Point(41, 46);
        this.lb_atendente_atual.Name = "lb_atendente_atual";
        this.lb_atendente_atual.Size = new System.Drawing.Size(19, 13);
        this.lb_atendente_atual.TabIndex = 4;
        this.lb_atendente_atual.Text = "N/A";
        // 
        // lb_data
        // 
        this.lb_data.AutoSize = true;
        this.lb_data.Location = new System.Drawing.Point(41, 24);
        this.lb_data.Name = "lb_data";
        this.lb_data.Size = new System.Drawing.Size(19, 13);
        this.lb_data.TabIndex = 3;
        this.lb_data.Text = "N/A";
        // 
        // lb_hora
        // 
        this.lb_hora.AutoSize = true;
        this.lb_hora.Location = new System.Drawing.Point(105, 24);
        this.lb_hora.Name = "lb_hora";
        this.lb_hora.Size = new System.Drawing.Size(19, 13);
        this.lb_hora.TabIndex = 2;
        this.lb_hora.Text = "N/A";
        // 
        // lb_terminal
        // 
        this.lb_terminal.AutoSize = true;
        this.lb_terminal.Location = new System.Drawing.Point(41, 2);
        this.lb_terminal.Name = "lb_terminal";
        this.lb_terminal.Size = new System.Drawing.Size(19, 13);
        this.lb_terminal.TabIndex = 1;
        this.lb_terminal.Text = "N/A";
        // 
        // label9
        // 
        this.label9.AutoSize = true;
        this.label9.Location = new System.Drawing.Point(2, 2);
        this.label9.Name = "label9";
        this.label9.Size = new System.Drawing.Size(40, 13);
        this.label9.TabIndex = 0;
        this.label9.Text = "Caixa:";
        // 
        // btnSincronizacao
        // 
        this.btnSincronizacao.AutoSizeInLayoutControl = true;
        this.btnSincronizacao.Cursor = System.Windows.Forms.Cursors.Default;
        this.btnSincronizacao.Image = global::zalviBex.Properties.Resources.gerenciamento32x32;
        this.btnSincronizacao.ImageAlignment = System.Drawing.ContentAlignment.TopRight;
        this.btnSincronizacao.Location = new System.Drawing.Point(12, 122);
        this.btnSincronizacao.LookAndFeel.UseDefaultLookAndFeel = false;
        this.btnSincronizacao.LookAndFeel.UseWindowsXPTheme = true;
        this.btnSincronizacao.Name = "btnSincronizacao";
        this.btnSincronizacao.Size = new System.Drawing.Size(93, 54);
        this.btnSincronizacao.TabIndex = 6;
        this.btnSincronizacao.Text = "F10 Gerenciar Caixa";
        this.btnSincronizacao.TextLocation = DevExpress.XtraEditors.Locations.Top;
        this.btnSincronizacao.Click += new System.EventHandler(this.btnSincronizacao_Click);
        // 
        // btnSangria
        // 
        this.btnSangria.AutoSizeInLayoutControl = true;
        this.btnSangria.Cursor = System.Windows.Forms.Cursors.Default;
        this.btnSangria.Image = global::zalviBex.Properties.Resources.caixafora32x32;
        this.btnSangria.ImageAlignment = System.Drawing.ContentAlignment.TopRight;
        this.btnSangria.Location = new System.Drawing.Point(12, 62);
        this.btnSangria.LookAndFeel.UseDefaultLookAndFeel = false;
        this.btnSangria.LookAndFeel.UseWindowsXPTheme = true;
        this.btnSangria.Name = "btnSangria";
        this.btnSangria.Size = new System.Drawing.Size(93, 54);
        this.btnSangria.TabIndex = 4;
        this.btnSangria.Text = "F8 Sangria";
        this.btnSangria.TextLocation = DevExpress.XtraEditors.Locations.Top;
        this.btnSangria.Click += new System.EventHandler(this.btnSangria_Click);
        // 
        // btnRetaguarda
        // 
        this.btnRetaguarda.AutoSizeInLayoutControl = true;
        this.btnRetaguarda.Cursor = System.Windows.Forms.Cursors.Default;
        this.btnRetaguarda.Image = global::zalviBex.Properties.Resources.config32x32;
        this.btnRetaguarda.ImageAlignment = System.Drawing.ContentAlignment.TopRight;
        this.btnRetaguarda.Location = new System.Drawing.Point(109, 122);
        this.btnRetaguarda.LookAndFeel.UseDefaultLookAndFeel = false;
        this.btnRetaguarda.LookAndFeel.UseWindowsXPTheme = true;
        this.btnRetaguarda.Name = "btnRetaguarda";
        this.btnRetaguarda.Size = new System.Drawing.Size(102, 54);
        this.btnRetaguarda.TabIndex = 99;
        this.btnRetaguarda.Text = "F9 Retaguarda";
        this.btnRetaguarda.TextLocation = DevExpress.XtraEditors.Locations.Top;
        this.btnRetaguarda.Click += new System.EventHandler(this.btnRetaguarda_Click);
        // 
        // btnRelatorios
        // 
        this.btnRelatorios.AutoSizeInLayoutControl = true;
        this.btnRelatorios.Cursor = System.Windows.Forms.Cursors.Default;
        this.btnRelatorios.Image = global::zalviBex.Properties.Resources.relatorios32x32;
        this.btnRelatorios.ImageAlignment = System.Drawing.ContentAlignment.TopRight;
        this.btnRelatorios.Location = new System.Drawing.Point(109, 62);
        this.btnRelatorios.LookAndFeel.UseDefaultLookAndFeel = false;
        this.btnRelatorios.LookAndFeel.UseWindowsXPTheme = true;
        this.btnRelatorios.Name = "btnRelatorios";
        this.btnRelatorios.Size = new System.Drawing.Size(102, 54);
        this.btnRelatorios.TabIndex = 5;
        this.btnRelatorios.Text = "F11 Relatorios";
        this.btnRelatorios.TextLocation = DevExpress.XtraEditors.Locations.Top;
        this.btnRelatorios.Click += new System.EventHandler(this.btnRelatorios_Click);
        // 
        // btnSuprimento
        // 
        this.btnSuprimento.AutoSizeInLayoutControl = true;
        this.btnSuprimento.Cursor = System.Windows.Forms.Cursors.Default;
        this.btnSuprimento.Image = global::zalviBex.Properties.Resources.caixacheio32x32;
        this.btnSuprimento.ImageAlignment = System.Drawing.ContentAlignment.TopRight;
        this.btnSuprimento.Location = new System.Drawing.Point(12, 12);
        this.btnSuprimento.LookAndFeel.UseDefaultLookAndFeel = false;
        this.btnSuprimento.LookAndFeel.UseWindowsXPTheme = true;
        this.btnSuprimento.Name = "btnSuprimento";
        this.btnSuprimento.Size = new System.Drawing.Size(93, 44);
        this.btnSuprimento.TabIndex = 1;
        this.btnSuprimento.Text = "F6 Suprimento";
        this.btnSuprimento.TextLocation = DevExpress.XtraEditors.Locations.Top;
        this.btnSuprimento.Click += new System.EventHandler(this.btnSuprimento_Click);
        // 
        // frmMenuPrincipal
        // 
        this.Appearance.BackColor = System.Drawing.Color.WhiteSmoke;
        this.Appearance.Options.UseBackColor = true;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Tile;
        this.ClientSize = new System.Drawing.Size(223, 300);
        this.Controls.Add(this.btnSuprimento);
        this.Controls.Add(this.btnRelatorios);
        this.Controls.Add(this.btnRetaguarda);
        this.Controls.Add(this.btnSincronizacao);
        this.Controls.Add(this.btnSangria);
        this.Controls.Add(this.groupControl1);
        this.Controls.Add(this.btnNFe);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.KeyPreview = true;
        this.LookAndFeel.SkinName = "Darkroom";
        this.LookAndFeel.UseDefaultLookAndFeel = false;
        this.MaximizeBox = false;
        this.Name = "frmMenuPrincipal";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "zalviBex - PDV Versão 2017.1.25.3";
        this.Load += new System.EventHandler(this.frmMenuPrincipal_Load);
        this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmMenuPrincipal_KeyPress);
        this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMenuPrincipal_KeyDown);
        ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
        this.groupControl1.ResumeLayout(false);
        this.groupControl1.PerformLayout();
        this.ResumeLayout(false);

        }

        #endregion
    }
}
