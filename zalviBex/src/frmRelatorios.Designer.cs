using System;
using System.Windows.Forms;

namespace zalviBex
{
	partial class frmRelatorios
	{
		private System.Windows.Forms.ListBox lstTarefas;
		private System.Windows.Forms.Label lblNumero;
		private DevExpress.XtraEditors.TextEdit txtNumero;
		private System.Windows.Forms.Label lblPeriodo;
		private System.Windows.Forms.DateTimePicker dtInicial;
		private System.Windows.Forms.DateTimePicker dtFinal;
		private DevExpress.XtraEditors.CheckEdit chkImprimirECF;
		private DevExpress.XtraEditors.SimpleButton btnExecutar;
		private DevExpress.XtraEditors.SimpleButton btnFechar;
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
				this.components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.lstTarefas = new System.Windows.Forms.ListBox();
			this.lblNumero = new System.Windows.Forms.Label();
			this.txtNumero = new DevExpress.XtraEditors.TextEdit();
			this.lblPeriodo = new System.Windows.Forms.Label();
			this.dtInicial = new System.Windows.Forms.DateTimePicker();
			this.dtFinal = new System.Windows.Forms.DateTimePicker();
			this.chkImprimirECF = new DevExpress.XtraEditors.CheckEdit();
			this.btnExecutar = new DevExpress.XtraEditors.SimpleButton();
			this.btnFechar = new DevExpress.XtraEditors.SimpleButton();
			this.SuspendLayout();
			// 
			// lstTarefas
			// 
			this.lstTarefas.Location = new System.Drawing.Point(12, 12);
			this.lstTarefas.Name = "lstTarefas";
			this.lstTarefas.Size = new System.Drawing.Size(400, 300);
			this.lstTarefas.TabIndex = 0;
			this.lstTarefas.DoubleClick += new System.EventHandler(this.lstTarefas_DoubleClick);
			// 
			// lblNumero
			// 
			this.lblNumero.AutoSize = true;
			this.lblNumero.Location = new System.Drawing.Point(12, 325);
			this.lblNumero.Name = "lblNumero";
			this.lblNumero.Text = "Número (venda, sangria ou suprimento):";
			// 
			// txtNumero
			// 
			this.txtNumero.Location = new System.Drawing.Point(260, 322);
			this.txtNumero.Name = "txtNumero";
			this.txtNumero.Size = new System.Drawing.Size(152, 20);
			this.txtNumero.TabIndex = 1;
			// 
			// lblPeriodo
			// 
			this.lblPeriodo.AutoSize = true;
			this.lblPeriodo.Location = new System.Drawing.Point(12, 355);
			this.lblPeriodo.Name = "lblPeriodo";
			this.lblPeriodo.Text = "Período:";
			// 
			// dtInicial
			// 
			this.dtInicial.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtInicial.Location = new System.Drawing.Point(100, 352);
			this.dtInicial.Name = "dtInicial";
			this.dtInicial.Size = new System.Drawing.Size(150, 20);
			this.dtInicial.TabIndex = 2;
			// 
			// dtFinal
			// 
			this.dtFinal.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtFinal.Location = new System.Drawing.Point(262, 352);
			this.dtFinal.Name = "dtFinal";
			this.dtFinal.Size = new System.Drawing.Size(150, 20);
			this.dtFinal.TabIndex = 3;
			// 
			// chkImprimirECF
			// 
			this.chkImprimirECF.AutoSize = true;
			this.chkImprimirECF.Location = new System.Drawing.Point(12, 382);
			this.chkImprimirECF.Name = "chkImprimirECF";
			this.chkImprimirECF.TabIndex = 4;
			this.chkImprimirECF.Text = "LMFC/LMFS: imprimir no ECF em vez de gerar o arquivo";
			// 
			// btnExecutar
			// 
			this.btnExecutar.Location = new System.Drawing.Point(216, 412);
			this.btnExecutar.Name = "btnExecutar";
			this.btnExecutar.Size = new System.Drawing.Size(95, 30);
			this.btnExecutar.TabIndex = 5;
			this.btnExecutar.Text = "F5 Executar";
			this.btnExecutar.Click += new System.EventHandler(this.btnExecutar_Click);
			// 
			// btnFechar
			// 
			this.btnFechar.Location = new System.Drawing.Point(317, 412);
			this.btnFechar.Name = "btnFechar";
			this.btnFechar.Size = new System.Drawing.Size(95, 30);
			this.btnFechar.TabIndex = 6;
			this.btnFechar.Text = "Esc Fechar";
			this.btnFechar.Click += new System.EventHandler(this.btnFechar_Click);
			// 
			// frmRelatorios
			// 
			this.ClientSize = new System.Drawing.Size(424, 454);
			this.Controls.Add(this.lstTarefas);
			this.Controls.Add(this.lblNumero);
			this.Controls.Add(this.txtNumero);
			this.Controls.Add(this.lblPeriodo);
			this.Controls.Add(this.dtInicial);
			this.Controls.Add(this.dtFinal);
			this.Controls.Add(this.chkImprimirECF);
			this.Controls.Add(this.btnExecutar);
			this.Controls.Add(this.btnFechar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmRelatorios";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Relatórios";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmRelatorios_KeyDown);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
