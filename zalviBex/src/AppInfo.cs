#region

using zalviBex.Modelos;
using zalviBex.Util;
using log4net;
using Singletons;

#endregion

namespace zalviBex
{
	public static class AppInfo
	{
		public static DadosConexao ConexaoLocal;
		public static DadosConexao ConexaoServidor;
		/// <summary>
		/// These stay null until assigned elsewhere, so callers must check before use. Log is set
		/// from log4net, configured by log4net.config beside the program.
		/// </summary>
		public static Correntista Funcionario = null;
		public static Movimento Movimento = null;
		public static Configuracao Configuracao = null;
		public static ILog Log = LogManager.GetLogger(typeof(AppInfo));
		public static int VersaoDB = ArrayIndexHelper.GetArrayIndex(176);
		/// <summary>
		/// Each flag is true for any nonzero value returned.
		/// </summary>
		public static bool DevMode = ArrayIndexHelper.GetArrayIndex(180) != 0;
		public static int TipoDevMode = ArrayIndexHelper.GetArrayIndex(184);
		public static bool DevModeActive = ArrayIndexHelper.GetArrayIndex(188) != 0;
		/// <summary>
		/// True on a mobile terminal, where a shift's opening and closing count as synced.
		/// </summary>
		public static bool Mobile = false;

		/// <summary>
		/// Pasta do programa; os relatórios ficam na sua subpasta PDV_RELATORIOS e os gerados (PDF) em PDV_RELATORIOS_GERADOS.
		/// </summary>
		public static string DiretorioAplicacao = System.AppDomain.CurrentDomain.BaseDirectory;
		public const string PDV_RELATORIOS = "Relatorios";
		public const string PDV_RELATORIOS_GERADOS = "RelatoriosGerados";
		public const string PDV_RELATORIO_MOVIMENTACAO = "movimentacao.mrt";
		public const string PDV_RELATORIO_TEF = "comprovante_tef.mrt";
		public const string PDV_RELATORIO_SANGRIA = "sangria.mrt";
		public const string PDV_RELATORIO_SUPRIMENTO = "suprimento.mrt";
		/// <summary>
		/// Formato de data e hora dos relatórios.
		/// </summary>
		public const string DTFORMAT = "dd/MM/yyyy HH:mm:ss";
		/// <summary>
		/// Número (nome) deste caixa: o Terminal da configuração carregada.
		/// </summary>
		public static string NumeroCaixa
		{
			get { return Configuracao == null ? null : Configuracao.Terminal; }
		}

		/// <summary>
		/// Reabre a conexão local: nova fábrica e nova sessão em ConexaoLocal.
		/// </summary>
		public static void AbrirConexaoLocal()
		{
			ConexaoLocal.InicializarConexao();
		}

		/// <summary>
		/// Textos fixos do caixa.
		/// </summary>
		public const string CaixaAberto = "CAIXA ABERTO";
		public const string MsgPDV = "PDV";
		public const string MsgParametrizarEquipamento = "Deseja parametrizar os equipamentos?";
		public const string MsgImpressoraNaoConfigurada = "Equipamento não configurado: ";

		/// <summary>
		/// Sale options copied into each new Venda.
		/// </summary>
		public static class Configuracoes
		{
			public static int ExigirCupomFiscal = 0;
			public static int TipoEmissao = 0;
		}
	}
}
