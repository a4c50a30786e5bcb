/*
 * Keeps the point-of-sale state for the current sale and cash shift: it copies customer details
 * onto the sale, adds payments to it, and closes the shift. FinalizarCaixa relies on
 * RetornarMovimentacaoTitulo to total the shift's takings by payment title. It also totals the
 * cash added (suprimentos) and removed (sangrias). The methods share the form's Venda and session
 * with AppInfo.Movimento, while the totalling and the closing each open their own session on the
 * local connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using zalviBex.Enums;
using zalviBex.Modelos;
using log4net;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Transform;

namespace zalviBex
{
	public partial class frmCaixa : DevExpress.XtraEditors.XtraForm
	{
		/// <summary>
		/// Copies the customer's details into the sale's own fields. A registered Cliente takes
		/// precedence over DadosConsumidorFinal, and with neither set the fields are left as they
		/// were.
		/// </summary>
		private void AssignSaleDetails()
		{
			if (Venda != null)
			{
				if (Venda.Cliente != null)
				{
					Venda.ClienteNome = Venda.Cliente.RazaoSocial;
					Venda.ClienteCpf = Venda.Cliente.CPF_CNPJ;
					Venda.ClienteEndereco = Venda.Cliente.Logradouro;
					Venda.ClienteNumero = Venda.Cliente.Numero;
					Venda.ClienteBairro = Venda.Cliente.Bairro;
					Venda.ClienteCidade = Venda.Cliente.Cidade;
					Venda.ClienteUF = Venda.Cliente.UF;
				}
				else if (DadosConsumidorFinal != null)
				{
					Venda.ClienteNome = DadosConsumidorFinal.Nome;
					Venda.ClienteCpf = DadosConsumidorFinal.CPF;
					Venda.ClienteEndereco = DadosConsumidorFinal.Endereco;
					Venda.ClienteNumero = DadosConsumidorFinal.Numero;
					Venda.ClienteBairro = DadosConsumidorFinal.Bairro;
					Venda.ClienteCidade = DadosConsumidorFinal.Cidade;
					Venda.ClienteUF = DadosConsumidorFinal.UF;
				}
			}
		}

		/// <summary>
		/// Returns one row per Titulo, then one for suprimentos and one for sangrias. It returns
		/// null instead of throwing when anything fails.
		/// </summary>
		public IList<MovimentoTitulo> RetornarMovimentacaoTitulo()
		{
			try
			{
				var movimentacao = new List<MovimentoTitulo>();
				using ISession uow = AppInfo.ConexaoLocal.Factory.OpenSession();
				var titulos = uow.QueryOver<Titulo>().List<Titulo>();
				
				foreach (Titulo titulo in titulos)
				{
					// The join on Pagamentos makes the sum run over payment rows, restricted to
					// finalized sales of the current shift.
					var vendas = uow
						.CreateCriteria<Venda>()
						.CreateAlias("Pagamentos", "pagamento")
						.Add(Restrictions.Eq("pagamento.Titulo", titulo))
						.Add(Restrictions.Eq("Movimento", AppInfo.Movimento))
						.Add(Restrictions.Eq("Status", StatusVendaEnum.Finalizada));
					// Coalesce turns an empty sum into zero, so a title with no payments gets a
					// 0.00 row rather than a null, and it is rounded to two decimals.
					decimal valor = Math.Round(vendas
						.SetProjection(Projections.ProjectionList().Add(Projections.SqlFunction("coalesce", NHibernateUtil.Decimal,
							Projections.Sum("pagamento.ValorPago"), Projections.Constant(decimal.Zero))))
						.FutureValue<decimal>().Value, 2);
					
					MovimentoTitulo movimentoTitulo = new MovimentoTitulo();
					movimentoTitulo.DescTitulo = titulo.Descricao;
					movimentoTitulo.Titulo = titulo;
					movimentoTitulo.ValorEntrada = valor;
					movimentoTitulo.ValorSaida = 0;
					movimentacao.Add(movimentoTitulo);
				}
				
				decimal total = Math.Round(uow.CreateCriteria<Suprimento>().Add(Restrictions.Eq("Movimento", AppInfo.Movimento))
					.SetProjection(Projections.ProjectionList().Add(Projections.SqlFunction("coalesce", NHibernateUtil.Decimal,
						Projections.Sum<Suprimento>(s => s.Valor), Projections.Constant(decimal.Zero)))).FutureValue<decimal>().Value, 2);
				
				// This row has no Titulo and counts only as an entry.
				MovimentoTitulo suprimentos = new MovimentoTitulo();
				suprimentos.DescTitulo = "SUPRIMENTOS";
				suprimentos.ValorEntrada = total;
				suprimentos.ValorSaida = 0;
				movimentacao.Add(suprimentos);
				
				total = Math.Round(uow.CreateCriteria<Sangria>().Add(Restrictions.Eq("Movimento", AppInfo.Movimento))
					.SetProjection(Projections.ProjectionList().Add(Projections.SqlFunction("coalesce", NHibernateUtil.Decimal,
						Projections.Sum<Sangria>(s => s.Valor), Projections.Constant(0)))).FutureValue<decimal>().Value, 2);
				
				// Sangrias are the only exit, so with entries of 500 and 100 and sangrias of 50
				// the closing gives TotalEntrada 600, TotalSaida 50 and Saldo 550.
				MovimentoTitulo sangrias = new MovimentoTitulo();
				sangrias.DescTitulo = "SANGRIAS";
				sangrias.ValorEntrada = 0;
				sangrias.ValorSaida = total;
				movimentacao.Add(sangrias);
				
				return movimentacao;
			}
			catch (Exception)
			{
				return null;
			}
		}

		public void FinalizarCaixa()
		{
			// Reloads the shift so the in-memory Suprimentos and Sangrias summed below are
			// current.
			session.Refresh(AppInfo.Movimento);
			// A failed query leaves the shift open: it is counted before anything is changed.
			IList<MovimentoTitulo> titulos = RetornarMovimentacaoTitulo();
			if (titulos == null)
				throw new Exception("Não foi possível apurar a movimentação do caixa.");
			AppInfo.Movimento.Status = StatusMovimentoEnum.Fechado;
			AppInfo.Movimento.DataFechamento = DateTime.Now;
			AppInfo.Movimento.HoraFechamento = DateTime.Now.ToString("HH:mm:ss");
			AppInfo.Movimento.TotalSuprimento = AppInfo.Movimento.Suprimentos.Sum(s => s.Valor);
			AppInfo.Movimento.TotalSangria = AppInfo.Movimento.Sangrias.Sum(s => s.Valor);
			using ISession sessao = AppInfo.ConexaoLocal.Factory.OpenSession();
			// Totals are reset because they are rebuilt only from the rows returned above.
			AppInfo.Movimento.TotalEntrada = AppInfo.Movimento.TotalSaida = 0;
			foreach (MovimentoTitulo item in titulos)
			{
				item.Movimento = AppInfo.Movimento;
				// The collection has no cascade, so each new row is saved before the merge.
				sessao.Save(item);
				AppInfo.Movimento.Titulos.Add(item);
				AppInfo.Movimento.TotalEntrada += item.ValorEntrada;
				AppInfo.Movimento.TotalSaida += item.ValorSaida;
			}
			AppInfo.Movimento.Saldo = AppInfo.Movimento.TotalEntrada - AppInfo.Movimento.TotalSaida;
			
			// Merge copies the state of the shift held by the form's session into this new
			// session, and Flush writes it.
			sessao.Merge(AppInfo.Movimento);
			sessao.Flush();
		}

		private bool AddPayment(VendaPag Pag)
		{
			try
			{
				Pag.Venda = Venda;
				// The sequence starts at 1: with two payments already present, the new one gets 3.
				Pag.Sequencia = Venda.Pagamentos.Count + 1;
				Venda.Pagamentos.Add(Pag);
				session.Save(Pag);
				return true;
			}
			catch (Exception ex)
			{
				// On failure the user is warned and false tells the caller the payment was not
				// recorded.
				MessageBox.Show("Não foi possível registrar o pagamento.\r\n" + ex.Message, AppInfo.MsgPDV, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
		}
	}
}
