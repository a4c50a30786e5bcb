using System;
using System.Windows.Forms;
using zalviBex.Modelos;
using zalviBex.Util;

namespace zalviBex
{
	/// <summary>
	/// Relatórios do caixa e arquivos fiscais (SPED Fiscal, SINTEGRA e funções do PAF-ECF), aberto pelo menu (F11).
	/// </summary>
	public partial class frmRelatorios : DevExpress.XtraEditors.XtraForm
	{
		/// <summary>
		/// Uma tarefa da lista. Executar devolve null quando não há o que avisar, "" quando concluiu e o caminho do arquivo
		/// quando gerou um.
		/// </summary>
		private class Tarefa
		{
			public string Nome;
			public Func<string> Executar;
			public override string ToString() { return Nome; }
		}

		public frmRelatorios()
		{
			InitializeComponent();

			// The period defaults to the first day of the current month through today. The period
			// tasks read both pickers only when they run, so later edits are picked up.
			dtInicial.Value = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
			dtFinal.Value = DateTime.Today;

			// Each lambda reads the number, period and checkbox at the moment it runs. Print-only
			// tasks return null, so no message follows. ECF actions that produce no file return ""
			// to get the "concluído" message.
			lstTarefas.Items.AddRange(new object[]
			{
				new Tarefa { Nome = "Movimentação do caixa", Executar = () => { RelatorioUtil.ImprimirMovimentacao(AppInfo.Movimento); return null; } },
				new Tarefa { Nome = "Venda NFC-e (número)", Executar = () => { RelatorioUtil.ImprimirVenda(Registro<Venda>()); return null; } },
				new Tarefa { Nome = "Venda NFC-e: exportar PDF (número)", Executar = () => { RelatorioUtil.ImprimirVenda(Registro<Venda>(), "", true); return null; } },
				new Tarefa { Nome = "Comprovante de venda a prazo (última venda)", Executar = () => { frmCaixa.Instancia.Emissor.ImprimirVendaPrazo(); return null; } },
				new Tarefa { Nome = "Sangria (número)", Executar = () => { RelatorioUtil.ImprimirSangria(Registro<Sangria>()); return null; } },
				new Tarefa { Nome = "Suprimento (número)", Executar = () => { RelatorioUtil.ImprimirSuprimento(Registro<Suprimento>()); return null; } },
				new Tarefa { Nome = "SPED Fiscal (período)", Executar = () => SPEDUtil.GerarVendasPeriodo(dtInicial.Value.Date, dtFinal.Value.Date, SPED_VERSAO, SPED_FINALIDADE, SPED_PERFIL) },
				new Tarefa { Nome = "SINTEGRA (período)", Executar = () => SINTEGRAUtil.GerarVendasPeriodo(dtInicial.Value.Date, dtFinal.Value.Date, SINTEGRA_CONVENIO, SINTEGRA_NATUREZA, SINTEGRA_FINALIDADE) },
				new Tarefa { Nome = "PAF-ECF: Leitura X", Executar = () => { ECF().LeituraX(); return ""; } },
				new Tarefa { Nome = "PAF-ECF: LMFC (período)", Executar = () => ECF().GerarLMFC(dtInicial.Value.Date, dtFinal.Value.Date, chkImprimirECF.Checked) },
				new Tarefa { Nome = "PAF-ECF: LMFS (período)", Executar = () => ECF().GerarLMFS(dtInicial.Value.Date, dtFinal.Value.Date, chkImprimirECF.Checked) },
				new Tarefa { Nome = "PAF-ECF: Espelho MFD (período)", Executar = () => ECF().GerarArquivoMFD(dtInicial.Value.Date, dtFinal.Value.Date) },
				new Tarefa { Nome = "PAF-ECF: Arquivo MF/MFD Cotepe 1704 (período)", Executar = () => ECF().GerarLMFCCotepe1704(dtInicial.Value.Date, dtFinal.Value.Date) },
				new Tarefa { Nome = "PAF-ECF: Arquivo MF", Executar = () => ECF().GerarArquivoMF() },
				new Tarefa { Nome = "PAF-ECF: Identificação do PAF-ECF", Executar = () => { ECF().IdentificacaoPAFECF(); return ""; } },
				new Tarefa { Nome = "PAF-ECF: Parâmetros de configuração", Executar = () => { ECF().ParametrosConfiguracao(); return ""; } },
				new Tarefa { Nome = "PAF-ECF: Registros do PAF-ECF (período)", Executar = () => ECF().RegistrosPAFECF(dtInicial.Value.Date, dtFinal.Value.Date) },
				new Tarefa { Nome = "PAF-ECF: Lista de arquivos MD5 (encerra o programa)", Executar = () => { ECF().GerarListaMD5(); return ""; } },
			});
			// With the first item preselected, F5 right after opening runs "Movimentação do
			// caixa". Executar does nothing only when no item is selected.
			lstTarefas.SelectedIndex = 0;
		}

		// Códigos fixos dos arquivos fiscais: SPED leiaute "025", arquivo original, perfil A; SINTEGRA convênio 57/95
		// com leiaute do 76/03 (3), totalidade das operações (3), arquivo normal (1).
		private const string SPED_VERSAO = "025", SPED_FINALIDADE = "0", SPED_PERFIL = "A";
		private const string SINTEGRA_CONVENIO = "3", SINTEGRA_NATUREZA = "3", SINTEGRA_FINALIDADE = "1";

		/// <summary>
		/// O registro do banco local com o número informado.
		/// </summary>
		private T Registro<T>() where T : class
		{
			int numero;
			// Text that is not an integer skips the lookup. Both that case and a lookup that finds
			// nothing throw the same exception, which Executar shows after the task name.
			T registro = int.TryParse(txtNumero.Text, out numero) ? AppInfo.ConexaoLocal.Sessao.Get<T>(numero) : null;
			if (registro == null)
				throw new Exception("informe o número de um registro existente.");
			return registro;
		}

		/// <summary>
		/// O emissor ECF do caixa, do qual são as funções do PAF-ECF.
		/// </summary>
		private EmissorECF ECF()
		{
			// There is no emitter either when the caixa form has no instance or when its emitter
			// is not an EmissorECF. Both cases raise the same exception.
			EmissorECF emissor = frmCaixa.Instancia == null ? null : frmCaixa.Instancia.Emissor as EmissorECF;
			if (emissor == null)
				throw new Exception("as funções do PAF-ECF exigem o emissor ECF.");
			return emissor;
		}

		private void Executar()
		{
			Tarefa tarefa = lstTarefas.SelectedItem as Tarefa;
			if (tarefa == null)
				return;

			try
			{
				Cursor = Cursors.WaitCursor;
				// Any exception from the task ends in the catch, including those from Registro and
				// ECF. The cursor is reset on both paths, so a failed task never leaves the wait
				// cursor on.
				string resultado = tarefa.Executar();
				Cursor = Cursors.Default;
				// null shows nothing, "" shows "Nome: concluído.", and any other string is shown
				// as the path of the generated file.
				if (resultado != null)
					MessageBox.Show(resultado.Length == 0 ? tarefa.Nome + ": concluído." : tarefa.Nome + ": arquivo gerado em " + resultado, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception ex)
			{
				Cursor = Cursors.Default;
				MessageBox.Show(tarefa.Nome + ": " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void btnExecutar_Click(object sender, EventArgs e)
		{
			Executar();
		}

		private void lstTarefas_DoubleClick(object sender, EventArgs e)
		{
			Executar();
		}

		private void btnFechar_Click(object sender, EventArgs e)
		{
			// Setting DialogResult closes the modal form, the same as Esc does.
			this.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Com KeyPreview: Esc fecha e F5 executa a tarefa selecionada.
		/// </summary>
		private void frmRelatorios_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
				this.DialogResult = DialogResult.Cancel;
			else if (e.KeyCode == Keys.F5)
				Executar();
		}
	}
}
