/*
 * Part of the till form: it lays out the sale screen over a background picture, clears the entry
 * labels, totals payments and opens a new sale. IniciarVenda builds a Venda and takes the printer
 * clock when an ECF is present. It then saves the Venda through the shared NHibernate session,
 * passes it to the emitter and refreshes the receipt roll. In NFC-e mode it returns false and
 * opens nothing when a web service location is set.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using NHibernate;
using NHibernate.Criterion;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using zalviBex.Enums;
using zalviBex.Controles;
using zalviBex.Modelos;
using zalviBex.Util;
using Singletons;

namespace zalviBex
{
	public partial class frmCaixa : XtraForm
	{
		/// <summary>
		/// Returns the same payments reordered so those of one TipoTitulo sit together, with groups
		/// in order of first appearance; nothing is merged, so three payments give three entries.
		/// </summary>
		private List<VendaPag> GroupPaymentsByType(List<VendaPag> pagamentos)
		{
			List<VendaPag> agrupados = new List<VendaPag>();
			foreach (var grupo in pagamentos.GroupBy(p => p.Titulo.TipoTitulo).ToList())
			{
				foreach (VendaPag pagamento in grupo)
				{
					agrupados.Add(pagamento);
				}
			}
			return agrupados;
		}

		/// <summary>
		/// Adds every ValorInformado; the grouping leaves the sum unchanged, e.g. 10 + 5.50 + 4.50
		/// gives 20, and an empty list gives 0.
		/// </summary>
		private decimal SumPayments(List<VendaPag> pagamentos)
		{
			var grupos = pagamentos.GroupBy(p => p.Titulo.TipoTitulo).ToList();
			decimal total = 0m;
			foreach (var grupo in grupos)
			{
				foreach (VendaPag pagamento in grupo)
				{
					total += pagamento.ValorInformado;
				}
			}
			return total;
		}

		public void LimparCampos()
		{
			lblEntrada.ResetText();
			lblPeso.ResetText();
			lblDesconto.ResetText();
			lblTroco.ResetText();
			// After the reset, the weight label shows a lookup text instead of staying blank.
			lblPeso.Text = StringTable.LookupName(2933);
		}

		private void bobina_OnAtualizarBobina(object sender, EventArgs e, string[] args)
		{
		}

		private void AnexarAoFundo(Control ctrl)
		{
			// With picFundo as parent, the transparent back colour shows the background image
			// behind the control.
			ctrl.Parent = picFundo;
			ctrl.BackColor = Color.Transparent;
			ctrl.BringToFront();
		}

		public void CarregarLayoutCaixa()
		{
			try
			{
				picFundo.Image = Image.FromFile(Info.Layout.ImagemFundoVenda);
				logoPictureBox.Image = Image.FromFile(Info.Layout.ImagemLogoPrincipal);
				Size = new Size(Info.Layout.ResolucaoW, Info.Layout.ResolucaoH);

				Control[] controlesLayout = new Control[]
				{
					receiptRollControl, labelControl, logoPictureBox, lblData, lblHora,
					lblCaption, lblFuncionario, iconPictureBox, picSeparador, lblEntrada,
					lblPeso, customerLabel, lblDesconto, lblTroco, totalLabel,
					lblCliente, lblCursor, itemsGrid
				};
				foreach (Control ctrl in controlesLayout)
				{
					AnexarAoFundo(ctrl);
				}

				Control[] controlesRemovidos = new Control[]
				{
					labelControl, totalLabel, lblData, lblHora, lblCaption,
					lblFuncionario, iconPictureBox, picSeparador, lblEntrada, lblPeso,
					customerLabel, lblDesconto, lblTroco, receiptRollControl, lblCliente,
					lblCursor, itemsGrid
				};
				foreach (Control ctrl in controlesRemovidos)
				{
					Controls.Remove(ctrl);
				}

				// Brought forward again after the loop so the cursor label ends above itemsGrid
				// and every other child of the picture.
				lblCursor.BringToFront();
			}
			catch (Exception ex)
			{
				string mensagem = StringTable.LookupName(34468);
				// Prefers the inner exception's message when there is one, appended after the
				// lookup text.
				string detalhe = ex.InnerException == null ? ex.Message : ex.InnerException.Message;
				MessageBox.Show(mensagem + detalhe);
			}
		}

		public bool IniciarVenda(Correntista cliente = null, Orcamento davPV = null)
		{
			// Evicts Produto from the factory-level cache so product data is read fresh for this
			// sale.
			session.SessionFactory.Evict(typeof(Produto));
			ConfigurarEmissor();
			if (AppInfo.Configuracao.ModoTrabalhoFiscal == ModoTrabalhoFiscalEnum.NFCE)
			{
				string webSrvLocation = WebSrvLocation;
				if (!string.IsNullOrEmpty(webSrvLocation))
				{
					MessageBox.Show(StringTable.LookupName(34940) + webSrvLocation, StringTable.LookupName(1329), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					// Returns false whatever the answer, so the caller gets no sale.
					return false;
				}
			}
			bobina.LimparBobina();
			// The status changes before the Venda exists, so the form is in sale mode from here
			// on.
			statusPdv = StatusPDVEnum.Venda;
			Modelos.Venda venda = new Modelos.Venda();
			venda.Data = DateTime.Today;
			venda.Hora = DateTime.Now.ToString("HH:mm:ss");
			venda.Cliente = cliente;
			Venda = venda;
			// With an ECF, the printer's clock replaces the local date and time so the sale
			// matches the fiscal printer. With no printer the local clock stays.
			if (AppInfo.Configuracao.ModoTrabalhoFiscal == ModoTrabalhoFiscalEnum.PAFECF && (Emissor as EmissorECF)?.ECF != null)
			{
				Venda.Data = (Emissor as EmissorECF).ECF.DataHora.Date;
				Venda.Hora = (Emissor as EmissorECF).ECF.DataHora.ToString("HH:mm:ss");
			}
			DAV_PV = davPV;
			// Saved now, so the items sold next can refer to it.
			session.Save(Venda);
			// The emitter receives the Venda only after it has been saved.
			this.emissor.IniciarVenda(Venda, cliente);
			AtualizarPDVBobina(true);
			return true;
		}
	}
}
