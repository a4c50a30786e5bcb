/*
 * Records cash withdrawals (Sangria) and cash deposits (Suprimento) through the shared local
 * NHibernate session, and makes sure a stock record exists for the current day. Each record is
 * stamped with the terminal number, the current date and time, and the movement taken from
 * AppInfo. The emitter type on the caixa form decides the extra step: NFCe prints a report, and
 * ECF sends the deposit to the fiscal printer. Errors are shown in a message box and are not
 * rethrown.
 */
using System;
using System.Windows.Forms;
using zalviBex.Modelos;
using zalviBex.Emissor;
using NHibernate;
using NHibernate.Criterion;

namespace zalviBex.Util
{
	public static class CaixaUtil	
	{
		/// <summary>
		/// The transaction is committed before printing. If printing fails, the catch finds the
		/// transaction no longer active, so the saved withdrawal stays in the database.
		/// </summary>
		public static void Sangria(string historico, decimal valor)
		{
			ITransaction transaction = AppInfo.ConexaoLocal.Sessao.BeginTransaction();

			try
			{
				Sangria s = new Sangria();

				s.Historico = historico;
				s.Valor = valor;
				s.NumeroCaixa = AppInfo.NumeroCaixa;
				s.Data = DataUtil.DateTime();
				s.Hora = DateTime.Now.ToString("HH:mm:ss");
				s.Movimento = AppInfo.Movimento;

				AppInfo.ConexaoLocal.Sessao.Save(s);

				transaction.Commit();

				if (frmCaixa.Instancia.Emissor is EmissorNFCe) //Executa somente se o caixa for portador de NFCe
				{
					RelatorioUtil.ImprimirSangria(s);
				}
			}
			catch (Exception ex)
			{
                if (transaction != null && transaction.IsActive)
                    transaction.Rollback();

				MessageBox.Show("Năo foi possível efetuar a Operaçăo.\r\n" + ex.Message);
			}
		}

		/// <summary>
		/// When inTransaction is false, the save joins whatever transaction the caller holds on the
		/// session, and this method neither commits nor rolls back.
		/// </summary>
		public static void Suprimento(string historico, decimal valor , bool inTransaction = true)
		{
            ITransaction transaction = null;

            if (inTransaction)
               transaction = AppInfo.ConexaoLocal.Sessao.BeginTransaction();

			try
			{
				Suprimento s = new Suprimento();

				s.Historico = historico;
				s.Valor = valor;
				s.NumeroCaixa = AppInfo.NumeroCaixa;
				s.Data = DataUtil.DateTime();
				s.Hora = DateTime.Now.ToString("HH:mm:ss");
				s.Movimento = AppInfo.Movimento;

				AppInfo.ConexaoLocal.Sessao.Save(s);

				// The ECF call runs before the commit, so a printer exception rolls back the
				// deposit when inTransaction is true.
				if (frmCaixa.Instancia.Emissor is EmissorECF){
					EmissorECF emissor = (frmCaixa.Instancia.Emissor as EmissorECF);
					emissor.Suprimento(valor, historico);
				}
					
				if (frmCaixa.Instancia.Emissor is EmissorNFCe) //Executa somente se o caixa for portador de NFCe
					RelatorioUtil.ImprimirSuprimento(s);
				
                if (inTransaction)
                    transaction.Commit();
			}
			catch (Exception ex)
			{
                if (inTransaction && transaction != null && transaction.IsActive)
                    transaction.Rollback();

				DialogResult result = MessageBox.Show("Năo foi possível efetuar o Suprimento.\r\n" + ex.Message);
			}
		}
			
		/// <summary>
		/// The lookup matches on date only, so the first call on a given day creates the row and
		/// later calls that day leave it unchanged.
		/// </summary>
		public static void AtualizarEstoqueDiario()
		{
			Global.AplicacaoEventos.RegistrarEvento("Iniciando Atualizacao de Estoque Diário");

			try
			{
				DateTime dataSemHora = DataUtil.DateTime();

				string hora = DateTime.Now.ToLongTimeString();
				string numSerie = "";

				if (frmCaixa.Instancia.Emissor is EmissorECF)
				{
					EmissorECF emissorAtual = frmCaixa.Instancia.Emissor as EmissorECF;

					// The date and time come from the ECF clock, so the record matches the fiscal
					// device rather than the PC.
					dataSemHora = emissorAtual.ECF.DataHora.Date;
					hora = emissorAtual.ECF.DataHora.TimeOfDay.ToString();

					numSerie = emissorAtual.ECF.NumSerie;
				}

				ISession session = AppInfo.ConexaoLocal.Sessao;

				Estoque estoque;

				// SetMaxResults(1) keeps UniqueResult from throwing when more than one row shares
				// the date.
				estoque = session.CreateCriteria<Estoque>()
										.Add(Restrictions.Eq("DataAtualizacao", dataSemHora))
										.SetMaxResults(1)
										.UniqueResult<Estoque>();
				
				if (estoque == null)
				{
					estoque = new Estoque();
					estoque.DataAtualizacao = dataSemHora;
					estoque.HoraAtualizacao = hora;
					estoque.NumeroSerie = numSerie;

					session.Save(estoque);
					// Flush writes the row immediately, because no transaction is opened here.
					session.Flush();
				}

				Global.AplicacaoEventos.FinalizarEvento();
			}
			catch (Exception ex)
			{
				Global.AplicacaoEventos.FinalizarEvento();
				MessageBox.Show("Erro na Atualizaçăo de Estoque Diário: \r\n" + ex.Message, "zalviBex");
			}
		}
	}
}
