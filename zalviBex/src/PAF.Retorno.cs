using System;

namespace zalviBex
{
	public partial class PAF
	{
		/// <summary>
		/// The native library answers "OK" on success and "ERRO: motivo" on failure, so any other
		/// reply, a null one included, is a failure.
		/// </summary>
		private bool notOK(string res)
		{
			return res != "OK";
		}
	}

	public static class PAFRetorno
	{
		/// <summary>
		/// Builds the exception thrown for a reply of the PAF-ECF library that notOK rejected.
		/// </summary>
		public static Exception TrataErroRetornoPAF(this string res)
		{
			return new Exception("PAF-ECF: " + (res ?? "sem resposta da biblioteca Cybevia.PAF"));
		}
	}
}
