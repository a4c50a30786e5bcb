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
		/// These stay null until assigned elsewhere, so callers must check before use.
		/// </summary>
		public static Correntista Funcionario = null;
		public static Movimento Movimento = null;
		public static Configuracao Configuracao = null;
		public static ILog Log = null;
		public static int VersaoDB = ArrayIndexHelper.GetArrayIndex(176);
		/// <summary>
		/// Each flag is true for any nonzero value returned.
		/// </summary>
		public static bool DevMode = ArrayIndexHelper.GetArrayIndex(180) != 0;
		public static int TipoDevMode = ArrayIndexHelper.GetArrayIndex(184);
		public static bool DevModeActive = ArrayIndexHelper.GetArrayIndex(188) != 0;
	}
}
