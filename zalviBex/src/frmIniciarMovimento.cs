/*
 * Opens a cash shift for the current employee as a modal dialog, with an optional starting cash
 * supply. The open button and F5 both run CarregarMovimento, which saves a new Movimento inside a
 * transaction on the shared local session and stores it in AppInfo. It then records the supply
 * through CaixaUtil when the supply is positive, commits, and returns OK. Escape and the cancel
 * button return Cancel, and any failure rolls back and exits the application.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using zalviBex.Enums;
using zalviBex.Modelos;
using NHibernate;
using Singletons;
using zalviBex.Util;

namespace zalviBex
{
	public class frmIniciarMovimento : XtraForm
	{
		private PictureBox pbImagem;
		private Label lbTituloCaixa;
		private Label lbCaixa;
		private Label lbSuprimento;
		private TextEdit txtValorSuprimento;
		private SimpleButton btAbrirMovimento;
		private SimpleButton btCancelar;
		private IContainer components = null;

		public frmIniciarMovimento()
		{
			InitializeComponent();
		}

		private void btAbrirMovimento_Click(object sender, EventArgs e)
		{
			CarregarMovimento();
		}

		private void CarregarMovimento()
		{
			// Stops a second click or F5 from re-running the save; the button stays disabled
			// afterward, since each path either sets DialogResult or exits.
			if (!btAbrirMovimento.Enabled)
				return;

			btAbrirMovimento.Enabled = false;

			ITransaction Transacao = AppInfo.ConexaoLocal.Sessao.BeginTransaction();

			try
			{
				decimal Suprimento;
				// If the text does not parse, Suprimento stays 0, so ValorAbertura is 0 and no
				// supply entry is made.
				bool SuprimentoOk = Decimal.TryParse(txtValorSuprimento.Text, out Suprimento);

				Modelos.Movimento Movimento = new Movimento();
				Movimento.DataAbertura = DateTime.Now.Date;
				Movimento.HoraAbertura = DateTime.Now.ToString("HH:mm:ss");
				Movimento.Status = StatusMovimentoEnum.Aberto;
				Movimento.Funcionario = AppInfo.Funcionario;
				Movimento.ValorAbertura = Suprimento;

				AppInfo.ConexaoLocal.Sessao.Save(Movimento);

				// An ID of zero or less is read as a shift already being open; the shift is rolled
				// back and the application exits.
				if (!(Movimento.Id > 0))
				{
					Transacao.Rollback();
					XtraMessageBox.Show("Não é possível iniciar um novo movimento, pois há um movimento aberto!");

					Application.Exit();

					return;
				}

				AppInfo.Movimento = Movimento;

				if (Suprimento > 0)
					CaixaUtil.Suprimento("Dinheiro", Suprimento, false);

				Transacao.Commit();

				DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				// The transaction may no longer be active, for example if Commit itself threw.
				if (Transacao.IsActive)
					Transacao.Rollback();

				XtraMessageBox.Show("Erro ao selecionar movimento de caixa.\r\n\r\n" + ex.Message);
				Application.Exit();
			}
		}

		private void btCancelar_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		private void frmIniciarMovimento_Shown(object sender, EventArgs e)
		{
			// AppInfo.Funcionario must already be set before the form is shown.
			lbCaixa.Text = AppInfo.Funcionario.RazaoSocial;
		}

		private void frmIniciarMovimento_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
				DialogResult = DialogResult.Cancel;
			else if (e.KeyCode == Keys.F5)
				CarregarMovimento();
		}

		private void txtValorSuprimento_Click(object sender, EventArgs e)
		{
			// Selecting all the text lets typing replace the preset 0.00 instead of adding to it.
			txtValorSuprimento.SelectAll();
		}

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
			ComponentResourceManager resources = new ComponentResourceManager(typeof(frmIniciarMovimento));
			this.pbImagem = new PictureBox();
			this.lbTituloCaixa = new Label();
			this.lbCaixa = new Label();
			this.lbSuprimento = new Label();
			this.txtValorSuprimento = new TextEdit();
			this.btAbrirMovimento = new SimpleButton();
			this.btCancelar = new SimpleButton();
			((ISupportInitialize)(this.pbImagem)).BeginInit();
			((ISupportInitialize)(this.txtValorSuprimento.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// pbImagem
			// 
			this.pbImagem.Image = ImageResources.Dinheiro1_48x48;
			this.pbImagem.Location = new Point(12, 12);
			this.pbImagem.Name = "pbImagem";
			this.pbImagem.Size = new Size(64, 64);
			this.pbImagem.TabIndex = 0;
			this.pbImagem.TabStop = false;
			// 
			// lbTituloCaixa
			// 
			this.lbTituloCaixa.AutoSize = true;
			this.lbTituloCaixa.Location = new Point(90, 15);
			this.lbTituloCaixa.Name = "lbTituloCaixa";
			this.lbTituloCaixa.Size = new Size(36, 13);
			this.lbTituloCaixa.TabIndex = 1;
			this.lbTituloCaixa.Text = "Caixa:";
			// 
			// lbCaixa
			// 
			this.lbCaixa.Font = new Font("Tahoma", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lbCaixa.Location = new Point(90, 32);
			this.lbCaixa.Name = "lbCaixa";
			this.lbCaixa.Size = new Size(260, 23);
			this.lbCaixa.TabIndex = 2;
			this.lbCaixa.Text = "-";
			// 
			// lbSuprimento
			// 
			this.lbSuprimento.AutoSize = true;
			this.lbSuprimento.Location = new Point(90, 66);
			this.lbSuprimento.Name = "lbSuprimento";
			this.lbSuprimento.Size = new Size(63, 13);
			this.lbSuprimento.TabIndex = 3;
			this.lbSuprimento.Text = "Suprimento:";
			// 
			// txtValorSuprimento
			// 
			this.txtValorSuprimento.EditValue = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.txtValorSuprimento.EnterMoveNextControl = true;
			this.txtValorSuprimento.Location = new Point(160, 63);
			this.txtValorSuprimento.Name = "txtValorSuprimento";
			this.txtValorSuprimento.Properties.DisplayFormat.FormatString = "n2";
			this.txtValorSuprimento.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtValorSuprimento.Properties.EditFormat.FormatString = "n2";
			this.txtValorSuprimento.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtValorSuprimento.Properties.Mask.EditMask = "n2";
			this.txtValorSuprimento.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.txtValorSuprimento.RightToLeft = RightToLeft.No;
			this.txtValorSuprimento.Size = new Size(120, 20);
			this.txtValorSuprimento.TabIndex = 4;
			this.txtValorSuprimento.Click += new EventHandler(this.txtValorSuprimento_Click);
			// 
			// btAbrirMovimento
			// 
			this.btAbrirMovimento.Location = new Point(160, 100);
			this.btAbrirMovimento.Name = "btAbrirMovimento";
			this.btAbrirMovimento.Size = new Size(90, 28);
			this.btAbrirMovimento.TabIndex = 5;
			this.btAbrirMovimento.Text = "Abrir (F5)";
			this.btAbrirMovimento.Click += new EventHandler(this.btAbrirMovimento_Click);
			// 
			// btCancelar
			// 
			this.btCancelar.Location = new Point(260, 100);
			this.btCancelar.Name = "btCancelar";
			this.btCancelar.Size = new Size(90, 28);
			this.btCancelar.TabIndex = 6;
			this.btCancelar.Text = "Cancelar (Esc)";
			this.btCancelar.Click += new EventHandler(this.btCancelar_Click);
			// 
			// frmIniciarMovimento
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(364, 141);
			this.Controls.Add(this.btCancelar);
			this.Controls.Add(this.btAbrirMovimento);
			this.Controls.Add(this.txtValorSuprimento);
			this.Controls.Add(this.lbSuprimento);
			this.Controls.Add(this.lbCaixa);
			this.Controls.Add(this.lbTituloCaixa);
			this.Controls.Add(this.pbImagem);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmIniciarMovimento";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Iniciar Movimento";
			this.Shown += new EventHandler(this.frmIniciarMovimento_Shown);
			this.KeyUp += new KeyEventHandler(this.frmIniciarMovimento_KeyUp);
			((ISupportInitialize)(this.pbImagem)).EndInit();
			((ISupportInitialize)(this.txtValorSuprimento.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
