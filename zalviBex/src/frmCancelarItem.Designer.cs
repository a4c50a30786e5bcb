using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using zalviBex.Properties;
#pragma warning disable 1591

namespace zalviBex
{
    /// <summary>
    /// Classe frmCancelarItem.
    /// </summary>
    public partial class frmCancelarItem : global::DevExpress.XtraEditors.XtraForm
    {
		private int _Posicao;
		private ImagemTopoCtrl imagemTopoCtrl1;
		private global::System.Windows.Forms.Label lblNumeroItem;
		private global::DevExpress.XtraEditors.TextEdit txtNumeroItem;
		private global::DevExpress.XtraEditors.SimpleButton btnEsc;
		private global::DevExpress.XtraEditors.SimpleButton btnOk;
		private global::System.ComponentModel.IContainer components = null;
		
		public int Posicao
		{
			get { return _Posicao; }
			set { _Posicao = value; }
		}						
		
		protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();

            base.Dispose(disposing);
        }		
				
		private void btnOk_Click(Object sender, EventArgs e)
        {
			Fechar();
        }
		
		private void txtNumeroItem_KeyDown(Object sender, KeyEventArgs e)
        {
			if (e.KeyCode == Keys.Enter)
				Fechar();
        }
		
		private void frmCancelarItem_KeyDown(Object sender, KeyEventArgs e)
        {
			if (e.KeyCode == Keys.Escape)
				this.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
			else if (e.KeyCode == Keys.F2)
				Fechar();
        }
		
		private void Fechar()
        {
            if (this.txtNumeroItem.Text.Equals(string.Empty))
			{
				global::zalviBex.Help.ShowMessageBox(Mensagem.InformeNumeroItem);				
			}
			else
			{
				int posicao = 0;
				if(!int.TryParse(this.txtNumeroItem.Text, out posicao))
				{
					global::zalviBex.Help.ShowMessageBox(Mensagem.NumeroInformadoNumerico);
				}				
				else
				{			
					Modelos.VendaItem vi = frmCaixa.Instancia.ProdutoNaPosicao(posicao);
					
					if (vi == null)
						Help.ShowMessageBox(Mensagem.ItemInformadoInexistente);
					else
					{	
						if (vi.Cancelado)
							Help.ShowMessageBox(Mensagem.ItemInformadoJaFoiCancelado);
						else
						{
							if (Help.ShowMessageBox(Mensagem.ConfirmarCancelamentoItem, Mensagem.SimNao, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
							{
								this.Posicao = posicao;
								this.DialogResult = global::System.Windows.Forms.DialogResult.OK;
							}
						}
					}
				}
			}			
        }
		
		private void InitializeComponent()
		{
			global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(frmCancelarItem));
			this.lblNumeroItem = new global::System.Windows.Forms.Label();
			this.txtNumeroItem = new global::DevExpress.XtraEditors.TextEdit();
			this.btnEsc = new global::DevExpress.XtraEditors.SimpleButton();
			this.btnOk = new global::DevExpress.XtraEditors.SimpleButton();
			this.imagemTopoCtrl1 = new ImagemTopoCtrl();
			((global::System.ComponentModel.ISupportInitialize)(this.txtNumeroItem.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// lblNumeroItem
			// 
			this.lblNumeroItem.AutoSize = true;
			this.lblNumeroItem.Font = new global::System.Drawing.Font("Tahoma", 9.75F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblNumeroItem.Location = new global::System.Drawing.Point(12, 72);
			this.lblNumeroItem.Name = "lblNumeroItem";
			this.lblNumeroItem.Size = new global::System.Drawing.Size(124, 16);
			this.lblNumeroItem.TabIndex = 1;
			this.lblNumeroItem.Text = "Número do item:";
			// 
			// txtNumeroItem
			// 
			this.txtNumeroItem.Location = new global::System.Drawing.Point(15, 92);
			this.txtNumeroItem.Name = "txtNumeroItem";
			this.txtNumeroItem.Properties.Appearance.Font = new global::System.Drawing.Font("Tahoma", 12F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtNumeroItem.Properties.Appearance.Options.UseFont = true;
			this.txtNumeroItem.Size = new global::System.Drawing.Size(274, 26);
			this.txtNumeroItem.TabIndex = 2;
			this.txtNumeroItem.KeyDown += new global::System.Windows.Forms.KeyEventHandler(this.txtNumeroItem_KeyDown);
			// 
			// btnEsc
			// 
			this.btnEsc.Location = new global::System.Drawing.Point(133, 128);
			this.btnEsc.Name = "btnEsc";
			this.btnEsc.Size = new global::System.Drawing.Size(75, 23);
			this.btnEsc.TabIndex = 3;
			this.btnEsc.Text = "Esc - Sair";
			// 
			// btnOk
			// 
			this.btnOk.Location = new global::System.Drawing.Point(214, 128);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new global::System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 4;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new global::System.EventHandler(this.btnOk_Click);
			// 
			// imagemTopoCtrl1
			// 
			this.imagemTopoCtrl1.Dock = global::System.Windows.Forms.DockStyle.Top;
			this.imagemTopoCtrl1.Location = new global::System.Drawing.Point(0, 0);
			this.imagemTopoCtrl1.Name = "imagemTopoCtrl1";
			this.imagemTopoCtrl1.Size = new global::System.Drawing.Size(304, 60);
			this.imagemTopoCtrl1.TabIndex = 0;
			// 
			// frmCancelarItem
			// 
			this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new global::System.Drawing.Size(304, 163);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnEsc);
			this.Controls.Add(this.txtNumeroItem);
			this.Controls.Add(this.lblNumeroItem);
			this.Controls.Add(this.imagemTopoCtrl1);
			this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((global::System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmCancelarItem";
			this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Cancelar Item";
			this.KeyDown += new global::System.Windows.Forms.KeyEventHandler(this.frmCancelarItem_KeyDown);
			((global::System.ComponentModel.ISupportInitialize)(this.txtNumeroItem.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
    }
}
