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
