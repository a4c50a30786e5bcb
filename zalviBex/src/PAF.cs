/*
 * Wraps a native PAF library through P/Invoke. Each public method passes its arguments to one
 * exported function, turns the returned ANSI string pointer into a managed string with PtrToStr,
 * and throws the exception TrataErroRetornoPAF builds from that string whenever notOK flags it.
 * Arguments typed as DateTime are turned into short date strings in the current culture before the
 * call. Other date and time fields go through exactly as the caller formatted them. Decimals
 * travel as OLE Currency and flags as single bytes. The class has no fields, so nothing here
 * enforces an order between calls.
 */
using System;
using System.Runtime.InteropServices;

namespace zalviBex
{
	public partial class PAF
	{
		/// <summary>
		/// The other imports leave the calling convention at the default Winapi, which is StdCall
		/// on Windows, and all of them marshal strings as ANSI by default. SetLastError makes the
		/// runtime record the native last-error code for Marshal.GetLastWin32Error, though nothing
		/// in this class reads it.
		/// </summary>
		[DllImportAttribute("Cybevia.PAF.dll", EntryPoint = "Inicializar", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		static extern IntPtr _Inicializar(string PAF_RTD);
		/// <summary>
		/// Constructing an instance makes no native call.
		/// </summary>
		public PAF()
		{
		}
		/// <summary>
		/// Copies the null-terminated ANSI text at res into a managed string. A null pointer yields
		/// null, so notOK then receives null. The pointer itself is not freed here.
		/// </summary>
		private string PtrToStr(IntPtr res)
		{
			return Marshal.PtrToStringAnsi(res);
		}
		public void Inicializar()
		{
		  // The configuration path is relative, so what it names depends on the process's current
		  // directory at the time of the call.
		  string res = PtrToStr(_Inicializar("./PAFRT_ECF.conf"));
		  // notOK alone decides whether the returned text means failure. When it does, that same
		  // text is turned into the exception, so the caller sees the library's own message.
		  if (notOK(res)) throw res.TrataErroRetornoPAF();
		}
		[DllImport("Cybevia.PAF.dll", SetLastError = true)]
		static extern IntPtr U1(string CNPJ, string IE, string IM, string RazaoSocial, string UF);
		public void RegisterCompany(string CNPJ, string IE, string IM, string RazaoSocial, string UF)
		{
			string res = PtrToStr(U1(CNPJ, IE, IM, RazaoSocial, UF));
			if (notOK(res)) throw res.TrataErroRetornoPAF();
		}
		/// <summary>
		/// Currency marshaling sends a decimal as a 64-bit integer scaled by 10,000, so 12.3456
		/// arrives as 123456 and digits past the fourth decimal place are not carried. U1 sends the
		/// bool as one byte, 1 or 0, not a four-byte BOOL.
		/// </summary>
		[DllImport("Cybevia.PAF.dll", SetLastError = true)]
		static extern IntPtr A2(string tipoDocumento, string meioPagamento, string data, [MarshalAs(UnmanagedType.U1)] bool registroValido, [MarshalAs(UnmanagedType.Currency)] decimal valor);
		/// <summary>
		/// data goes through as the caller's string, so its format is the caller's choice, unlike
		/// the methods that take a DateTime.
		/// </summary>
		public void RegisterPayment(string tipoDocumento, string meioPagamento, string data, bool registroValido, decimal valor)
		{
			string res = PtrToStr(A2(tipoDocumento, meioPagamento, data, registroValido, valor));
			if (notOK(res)) throw res.TrataErroRetornoPAF();
		}
		[DllImport("Cybevia.PAF.dll", SetLastError = true)]
		static extern IntPtr P2(string codigo, string descricao, string IAT, string IPPT, string sitTrib, string unidade, [MarshalAs(UnmanagedType.Currency)] decimal valorUnit, [MarshalAs(UnmanagedType.Currency)] decimal aliquota, [MarshalAs(UnmanagedType.U1)] bool registroValido);
		/// <summary>
		/// aliquota also crosses as Currency, so a rate is limited to four decimal places just like
		/// the unit price.
		/// </summary>
		public void RegisterProduct(string codigo, string descricao, string IAT, string IPPT, string sitTrib, string unidade, decimal valorUnit, decimal aliquota, bool registroValido)
		{
			string res = PtrToStr(P2(codigo, descricao, IAT, IPPT, sitTrib, unidade, valorUnit, aliquota, registroValido));
			if (notOK(res)) throw res.TrataErroRetornoPAF();
		}
		[DllImport("Cybevia.PAF.dll", SetLastError = true)]
		static extern IntPtr E2(string codigo, string descricao, string unidade, [MarshalAs(UnmanagedType.Currency)] decimal quantidade, [MarshalAs(UnmanagedType.U1)] bool registroValido);
		/// <summary>
		/// A quantity such as 1.23456 cannot cross exactly, because Currency holds only four
		/// decimal places.
		/// </summary>
		public void RegisterStockItem(string codigo, string descricao, string unidade, decimal quantidade, bool registroValido)
		{
			string res = PtrToStr(E2(codigo, descricao, unidade, quantidade, registroValido));
			if (notOK(res)) throw res.TrataErroRetornoPAF();
		}
		[DllImport("Cybevia.PAF.dll", SetLastError = true)]
		static extern IntPtr E3(string MARCA_ECF, string MODELO_ECF, string NUM_FAB, string MF_ADICIONAL, string DT_EST, string HR_EST, string TIPO_ECF, [MarshalAs(UnmanagedType.U1)] bool REGISTRO_VALIDO);
		public void RegisterEcfIdentification(string MARCA_ECF, string MODELO_ECF, string NUM_FAB, string MF_ADICIONAL, DateTime DT_EST, string HR_EST, string TIPO_ECF, bool REGISTRO_VALIDO)
		{
			// DT_EST is formatted by ToShortDateString in the current culture, while HR_EST is
			// forwarded untouched, so the two fields follow different formatting rules.
			string res = PtrToStr(E3(MARCA_ECF, MODELO_ECF, NUM_FAB, MF_ADICIONAL, DT_EST.ToShortDateString(), HR_EST, TIPO_ECF, REGISTRO_VALIDO));
			if (notOK(res)) throw res.TrataErroRetornoPAF();
		}
		[DllImport("Cybevia.PAF.dll", SetLastError = true)]
		static extern IntPtr R02(string COO, string CRO, string CRZ, string DT_EMI, string DT_MOV, string HR_EMI, string NUM_USU, string PAR_ECF, [MarshalAs(UnmanagedType.Currency)] decimal VL_VBD, [MarshalAs(UnmanagedType.U1)] bool RegistroValido);
		public void RegisterDailyTotals(string COO, string CRO, string CRZ, DateTime DT_EMI, DateTime DT_MOV, string HR_EMI, string NUM_USU, string PAR_ECF, decimal VL_VBD, bool RegistroValido)
		{
		  string timeEmi, res;
		  // Parsing uses the current culture. A null HR_EMI gives DateTime.MinValue, which is
		  // midnight, and unparsable text throws FormatException before any native call is made.
		  DateTime horaEmi = Convert.ToDateTime(HR_EMI);
		  // Only the time part survives. For example, "14:30" becomes "14:30:00" under pt-BR but
		  // "2:30:00 PM" under en-US, so the string the library receives depends on the thread
		  // culture.
		  timeEmi = horaEmi.ToLongTimeString();
		  res = PtrToStr(R02(COO, CRO, CRZ, DT_EMI.ToShortDateString(), DT_MOV.ToShortDateString(), timeEmi, NUM_USU, PAR_ECF, VL_VBD, RegistroValido));
		  if (notOK(res)) throw res.TrataErroRetornoPAF();
		}
		[DllImport("Cybevia.PAF.dll", SetLastError = true)]
		static extern IntPtr R03(string TOT_PARCIAL, [MarshalAs(UnmanagedType.Currency)] decimal VL_ACUM, [MarshalAs(UnmanagedType.U1)] bool RegistroValido);
		public void RegisterPartialTotal(string TOT_PARCIAL, decimal VL_ACUM, bool RegistroValido)
		{
			string res = PtrToStr(R03(TOT_PARCIAL, VL_ACUM, RegistroValido));
			if (notOK(res)) throw res.TrataErroRetornoPAF();
		}
		[DllImport("Cybevia.PAF.dll", SetLastError = true)]
		static extern IntPtr R04(string CANC, string CNPJ_CPF, string DT_INI, string NOME_CLI, string ORDEM_DA, string TP_ACRES, string TP_DESCTO, int COO, int NUM_CONT, int NUM_USU, [MarshalAs(UnmanagedType.Currency)] decimal SUB_ACRES, [MarshalAs(UnmanagedType.Currency)] decimal SUB_DESCTO, [MarshalAs(UnmanagedType.Currency)] decimal SUB_DOCTO, [MarshalAs(UnmanagedType.Currency)] decimal VL_CA, [MarshalAs(UnmanagedType.Currency)] decimal VL_TOT, [MarshalAs(UnmanagedType.U1)] bool RegistroValido);
		public void RegisterCancellation(string CANC, string CNPJ_CPF, DateTime DT_INI, string NOME_CLI, string ORDEM_DA, string TP_ACRES, string TP_DESCTO, int COO, int NUM_CONT, int NUM_USU, decimal SUB_ACRES, decimal SUB_DESCTO, decimal SUB_DOCTO, decimal VL_CA, decimal VL_TOT, bool RegistroValido)
		{
			// The three int arguments go as 32-bit values. DT_INI is the only date converted here,
			// again with a culture-dependent short date.
			string res = PtrToStr(R04(CANC, CNPJ_CPF, DT_INI.ToShortDateString(), NOME_CLI, ORDEM_DA, TP_ACRES, TP_DESCTO, COO, NUM_CONT, NUM_USU, SUB_ACRES, SUB_DESCTO, SUB_DOCTO, VL_CA, VL_TOT, RegistroValido));
			if (notOK(res)) throw res.TrataErroRetornoPAF();
		}
		[DllImport("Cybevia.PAF.dll", SetLastError = true)]
		static extern IntPtr R05(string COD_ITEM, string COD_TOT_PARC, string DESC_ITEM, string IAT, string IND_CANC, string IPPT, string UN_MED, int NUM_CONT, int NUM_ITEM, int QTDE_DECIMAL, int VL_DECIMAL, [MarshalAs(UnmanagedType.Currency)] decimal ACRES_ITEM, [MarshalAs(UnmanagedType.Currency)] decimal DESCTO_ITEM, [MarshalAs(UnmanagedType.Currency)] decimal QTDE_CANC, [MarshalAs(UnmanagedType.Currency)] decimal QTDE_ITEM, [MarshalAs(UnmanagedType.Currency)] decimal VL_CANC, [MarshalAs(UnmanagedType.Currency)] decimal VL_CANC_ACRES, [MarshalAs(UnmanagedType.Currency)] decimal VL_TOT_ITEM, [MarshalAs(UnmanagedType.Currency)] decimal VL_UNIT, [MarshalAs(UnmanagedType.U1)] bool REGISTRO_VALIDO);
		public void RegisterSaleItem(string COD_ITEM, string COD_TOT_PARC, string DESC_ITEM, string IAT, string IND_CANC, string IPPT, string UN_MED, int NUM_CONT, int NUM_ITEM, int QTDE_DECIMAL, int VL_DECIMAL, decimal ACRES_ITEM, decimal DESCTO_ITEM, decimal QTDE_CANC, decimal QTDE_ITEM, decimal VL_CANC, decimal VL_CANC_ACRES, decimal VL_TOT_ITEM, decimal VL_UNIT, bool REGISTRO_VALIDO)
		{
			// QTDE_DECIMAL and VL_DECIMAL are forwarded as plain ints. No rounding is applied to
			// the Currency quantities or values based on them before the call.
			string res = PtrToStr(R05(COD_ITEM, COD_TOT_PARC, DESC_ITEM, IAT, IND_CANC, IPPT, UN_MED, NUM_CONT, NUM_ITEM, QTDE_DECIMAL, VL_DECIMAL, ACRES_ITEM, DESCTO_ITEM, QTDE_CANC, QTDE_ITEM, VL_CANC, VL_CANC_ACRES, VL_TOT_ITEM, VL_UNIT, REGISTRO_VALIDO));
			if (notOK(res)) throw res.TrataErroRetornoPAF();
		}
		[DllImport("Cybevia.PAF.dll", SetLastError = true)]
		static extern IntPtr R06(string DENOM, string DT_FIN, int CDC, int COO, int GNF, int GRG, int NUM_USU, [MarshalAs(UnmanagedType.U1)] bool REGISTRO_VALIDO);
		public void RegisterEcfUsage(string DENOM, DateTime DT_FIN, int CDC, int COO, int GNF, int GRG, int NUM_USU, bool REGISTRO_VALIDO)
		{
			// DT_FIN is formatted as a short date in the current culture. The counters pass
			// through as ints.
			string res = PtrToStr(R06(DENOM, DT_FIN.ToShortDateString(), CDC, COO, GNF, GRG, NUM_USU, REGISTRO_VALIDO));
			if (notOK(res)) throw res.TrataErroRetornoPAF();
		}
		[DllImport("Cybevia.PAF.dll", SetLastError = true)]
		static extern IntPtr R07(string IND_EST, string MP, int CCF, int GNF, [MarshalAs(UnmanagedType.Currency)] decimal VL_EST, [MarshalAs(UnmanagedType.Currency)] decimal VL_PAGTO, [MarshalAs(UnmanagedType.U1)] bool REGISTRO_VALIDO);
		public void RegisterPaymentTotal(string IND_EST, string MP, int CCF, int GNF, decimal VL_EST, decimal VL_PAGTO, bool REGISTRO_VALIDO)
		{
			// Both amounts go as Currency, so VL_EST and VL_PAGTO are each held to four decimal
			// places.
			string res = PtrToStr(R07(IND_EST, MP, CCF, GNF, VL_EST, VL_PAGTO, REGISTRO_VALIDO));
			if (notOK(res)) throw res.TrataErroRetornoPAF();
		}
		/// <summary>
		/// P/Invoke binds arguments by position, so this order must match the export exactly. Here
		/// the flag comes before the amount, the reverse of most other imports.
		/// </summary>
		[DllImport("Cybevia.PAF.dll", SetLastError = true)]
		static extern IntPtr D2(string numFab, string mfAdicional, string tipoEcf, string marcaEcf, string modeloEcf, string coo, string numDav, string dtDav, string titDav, string cooDfv, string numeroEcf, string nomeCliente, string cpfCnpj, [MarshalAs(UnmanagedType.U1)] bool registroValido, [MarshalAs(UnmanagedType.Currency)] decimal vltDav);
		public void RegisterSalesDocument(string numFab, string mfAdicional, string tipoEcf, string marcaEcf, string modeloEcf, string coo, string numDav, string dtDav, string titDav, string cooDfv, string numeroEcf, string nomeCliente, string cpfCnpj, bool registroValido, decimal vltDav)
		{
			// dtDav is already a string, so its date format is set entirely by the caller.
			string res = PtrToStr(D2(numFab, mfAdicional, tipoEcf, marcaEcf, modeloEcf, coo, numDav, dtDav, titDav, cooDfv, numeroEcf, nomeCliente, cpfCnpj, registroValido, vltDav));
			if (notOK(res)) throw res.TrataErroRetornoPAF();
		}
		[DllImport("Cybevia.PAF.dll", SetLastError = true)]
		static extern IntPtr D3(string dtInclusao, string numItem, string codItem, string descItem, string uniItem, string sitTrib, string indCanc, [MarshalAs(UnmanagedType.Currency)] decimal qtdeItem, [MarshalAs(UnmanagedType.Currency)] decimal vlUnit, [MarshalAs(UnmanagedType.Currency)] decimal vlDescto, [MarshalAs(UnmanagedType.Currency)] decimal vlAcres, [MarshalAs(UnmanagedType.Currency)] decimal vlTotal, [MarshalAs(UnmanagedType.Currency)] decimal aliq, [MarshalAs(UnmanagedType.U1)] bool registroValido);
		public void RegisterSalesItem(string dtInclusao, string numItem, string codItem, string descItem, string uniItem, string sitTrib, string indCanc, decimal qtdeItem, decimal vlUnit, decimal vlDescto, decimal vlAcres, decimal vlTotal, decimal aliq, bool registroValido)
		{
			// dtInclusao and numItem are strings here, not a DateTime and an int as in the R-style
			// methods, so the caller formats both.
			string res = PtrToStr(D3(dtInclusao, numItem, codItem, descItem, uniItem, sitTrib, indCanc, qtdeItem, vlUnit, vlDescto, vlAcres, vlTotal, aliq, registroValido));
			if (notOK(res)) throw res.TrataErroRetornoPAF();
		}
		[DllImport("Cybevia.PAF.dll", SetLastError = true)]
		static extern IntPtr R01(string numFab, string mfAdicional, string tipoEcf, string marcaEcf, string modeloEcf, string versaoSb, string dtInstSb, string hrInstSb, string numSeqEcf, string cnpj, string ie, string cnpjSh, string ieSh, string imSh, string nomeSh, string nomePaf, string verPaf, string codMd5, string dtIni, string dtFin, string erPafEcf, [MarshalAs(UnmanagedType.U1)] bool registroValido);
		public void RegisterPafEcf(string numFab, string mfAdicional, string tipoEcf, string marcaEcf, string modeloEcf, string versaoSb, string dtInstSb, string hrInstSb, string numSeqEcf, string cnpj, string ie, string cnpjSh, string ieSh, string imSh, string nomeSh, string nomePaf, string verPaf, string codMd5, string dtIni, string dtFin, string erPafEcf, bool registroValido)
		{
			// Every date and time field (dtInstSb, hrInstSb, dtIni, dtFin) is forwarded as the
			// caller's string without conversion.
			string res = PtrToStr(R01(numFab, mfAdicional, tipoEcf, marcaEcf, modeloEcf, versaoSb, dtInstSb, hrInstSb, numSeqEcf, cnpj, ie, cnpjSh, ieSh, imSh, nomeSh, nomePaf, verPaf, codMd5, dtIni, dtFin, erPafEcf, registroValido));
			if (notOK(res)) throw res.TrataErroRetornoPAF();
		}
		[DllImport("Cybevia.PAF.dll", SetLastError = true)]
		static extern IntPtr N3(string NOME_ARQUIVO, string MD5);
		public void RegisterFileHash(string NOME_ARQUIVO, string MD5)
		{
			// The MD5 text goes as given, with no check of its length or characters before the
			// call.
			string res = PtrToStr(N3(NOME_ARQUIVO, MD5));
			if (notOK(res)) throw res.TrataErroRetornoPAF();
		}
		/// <summary>
		/// The import carries an underscore and names its export through EntryPoint, because a
		/// public method with the same name and signature would not compile.
		/// </summary>
		[DllImport("Cybevia.PAF.dll", EntryPoint = "ExportarTXT_N", SetLastError = true)]
		static extern IntPtr _ExportarTXT_N(string caminhoArquivo);
		public void ExportarTXT_N(string caminhoArquivo)
		{
			// On success nothing is returned, and the result string is discarded once notOK
			// accepts it.
			string res = PtrToStr(_ExportarTXT_N(caminhoArquivo));
			if (notOK(res)) throw res.TrataErroRetornoPAF();
		}
		[DllImport("Cybevia.PAF.dll", EntryPoint = "ExportarTXT", SetLastError = true)]
		static extern IntPtr _ExportarTXT(string caminhoArquivo);
		public void ExportarTXT(string caminhoArquivo)
		{
			// Follows the same pattern as ExportarTXT_N but calls the other export. caminhoArquivo
			// is passed as an ANSI string.
			string res = PtrToStr(_ExportarTXT(caminhoArquivo));
			if (notOK(res)) throw res.TrataErroRetornoPAF();
		}
	}
}
