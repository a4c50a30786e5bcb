using System;
using System.Runtime.InteropServices;
using Cybevia.SINPED.Interop.Enums;

namespace Cybevia.SINPED.Interop
{
	/// <summary>
	/// Every entry point passes text as ANSI strings, the DllImport default when no CharSet is
	/// given. Accented Portuguese text in names, addresses and descriptions is converted through
	/// the machine's ANSI code page, and a character that page lacks arrives at the native library
	/// as a substitute. The calling convention is also the default, Winapi, which is stdcall on
	/// 32-bit Windows.
	/// </summary>
	public static class SINPED
	{
		/// <summary>
		/// Each method returns a raw native pointer that the managed side does not interpret.
		/// Because SetLastError is true on every entry, Marshal.GetLastWin32Error must be read
		/// right after the call, before any other platform call overwrites the stored error.
		/// </summary>
		[DllImport("Cybevia.SINPED.dll", EntryPoint = "SINPED_Inicializar", SetLastError = true)]
		public static extern IntPtr Inicializar(string Chave);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "FIS_Bloco0000", SetLastError = true)]
		public static extern IntPtr Registro0000(string codVer, string codFin, string nome, string cnpj, string cpf, string uf, string ie, string codMun, string im, string suframa, string indPerfil, string indAtiv, string dtInicial, string dtFinal);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "FIS_Bloco0001", SetLastError = true)]
		public static extern IntPtr Registro0001(string indMov);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "FIS_Bloco0005", SetLastError = true)]
		public static extern IntPtr Registro0005(string fantasia, string cep, string endereco, string num, string compl, string bairro, string fone, string fax, string email);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "FIS_Bloco0100", SetLastError = true)]
		public static extern IntPtr Registro0100(string nome, string cpf, string crc, string cnpj, string cep, string endereco, string num, string compl, string bairro, string fone, string fax, string email, string codMun);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "FIS_Bloco0150", SetLastError = true)]
		public static extern IntPtr Registro0150(string codPart, string nome, string codPais, string cnpj, string cpf, string ie, string codMun, string suframa, string endereco, string num, string compl, string bairro);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "FIS_Bloco0190", SetLastError = true)]
		public static extern IntPtr Registro0190(string unid, string descr);

		/// <summary>
		/// Every decimal marked UnmanagedType.Currency crosses as an OLE CURRENCY: a 64-bit integer
		/// scaled by 10,000. Only four decimal places survive, so an aliquot of 17.123456 arrives
		/// as 17.1235. A value beyond about ±922 trillion cannot be converted and throws an
		/// OverflowException before the native code runs.
		/// </summary>
		[DllImport("Cybevia.SINPED.dll", EntryPoint = "FIS_Bloco0200", SetLastError = true)]
		public static extern IntPtr Registro0200(string codItem, string descrItem, string codBarra, string unidInv, string tipoItem, string codNcm, string codGen, [MarshalAs(UnmanagedType.Currency)] decimal aliqIcms);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "FIS_Bloco0300", SetLastError = true)]
		public static extern IntPtr Registro0300(string codIndBem, string identMerc, string descrItem, string codPrnc, string codCta, string nrParc);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "FIS_Bloco0305", SetLastError = true)]
		public static extern IntPtr Registro0305(string codCcus, string func, string vidaUtil);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "FIS_Bloco0400", SetLastError = true)]
		public static extern IntPtr Registro0400(string codNat, string descrNat);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "FIS_Bloco0450", SetLastError = true)]
		public static extern IntPtr Registro0450(string codInf, string txt);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "FIS_Bloco0460", SetLastError = true)]
		public static extern IntPtr Registro0460(string codObs, string txt);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "FIS_Bloco0500", SetLastError = true)]
		public static extern IntPtr Registro0500(string dtAlt, string codNatCc, string indCta, string nivel, string codCta, string nomeCta);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "FIS_Bloco0600", SetLastError = true)]
		public static extern IntPtr Registro0600(string dtAlt, string codCcus, string ccus);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "FIS_BlocoC001", SetLastError = true)]
		public static extern IntPtr RegistroC001(string indMov);

		/// <summary>
		/// Seventeen monetary values follow the twelve strings in a fixed order, and several
		/// neighbours share a type, such as vlBCICMS and vlICMS. Swapping two arguments still
		/// compiles and writes the amount into the wrong field, so the argument order must match
		/// the native signature exactly.
		/// </summary>
		[DllImport("Cybevia.SINPED.dll", EntryPoint = "FIS_BlocoC100", SetLastError = true)]
		public static extern IntPtr RegistroC100(string indOper, string indEmit, string codPart, string codMod, string codSit, string ser, string numDoc, string chvNfe, string dtDoc, string dtES, string indPag, string indFrt, [MarshalAs(UnmanagedType.Currency)] decimal vlDoc, [MarshalAs(UnmanagedType.Currency)] decimal vlDesc, [MarshalAs(UnmanagedType.Currency)] decimal vlAbatNt, [MarshalAs(UnmanagedType.Currency)] decimal vlMerc, [MarshalAs(UnmanagedType.Currency)] decimal vlSeg, [MarshalAs(UnmanagedType.Currency)] decimal vlOutDa, [MarshalAs(UnmanagedType.Currency)] decimal vlBCICMS, [MarshalAs(UnmanagedType.Currency)] decimal vlICMS, [MarshalAs(UnmanagedType.Currency)] decimal vlBCICMSST, [MarshalAs(UnmanagedType.Currency)] decimal vlICMSST, [MarshalAs(UnmanagedType.Currency)] decimal vlIPI, [MarshalAs(UnmanagedType.Currency)] decimal vlPIS, [MarshalAs(UnmanagedType.Currency)] decimal vlCOFINS, [MarshalAs(UnmanagedType.Currency)] decimal vlPISST, [MarshalAs(UnmanagedType.Currency)] decimal vlCOFINSST);

		/// <summary>
		/// Rates, quantities and amounts all pass through the four-decimal CURRENCY scale. A
		/// quantity of 0.00005 therefore becomes 0.0001 or 0, depending on rounding, and finer
		/// quantity precision cannot reach the file through this signature.
		/// </summary>
		[DllImport("Cybevia.SINPED.dll", EntryPoint = "FIS_BlocoC170", SetLastError = true)]
		public static extern IntPtr RegistroC170(string NUM_ITEM, string COD_ITEM, string DESCR_COMPL, string UNID, string IND_MOV, string CST_ICMS, string CFOP, string COD_NAT, string IND_APUR, string CST_IPI, string COD_ENQ, string CST_PIS, string CST_COFINS, string COD_CTA, [MarshalAs(UnmanagedType.Currency)] decimal QTD, [MarshalAs(UnmanagedType.Currency)] decimal VL_ITEM, [MarshalAs(UnmanagedType.Currency)] decimal VL_DESC, [MarshalAs(UnmanagedType.Currency)] decimal VL_BC_ICMS, [MarshalAs(UnmanagedType.Currency)] decimal ALIQ_ICMS, [MarshalAs(UnmanagedType.Currency)] decimal VL_ICMS, [MarshalAs(UnmanagedType.Currency)] decimal VL_BC_ICMS_ST, [MarshalAs(UnmanagedType.Currency)] decimal ALIQ_ST, [MarshalAs(UnmanagedType.Currency)] decimal VL_ICMS_ST, [MarshalAs(UnmanagedType.Currency)] decimal VL_BC_IPI, [MarshalAs(UnmanagedType.Currency)] decimal ALIQ_IPI, [MarshalAs(UnmanagedType.Currency)] decimal VL_IPI, [MarshalAs(UnmanagedType.Currency)] decimal VL_BC_PIS, [MarshalAs(UnmanagedType.Currency)] decimal ALIQ_PIS_PERC, [MarshalAs(UnmanagedType.Currency)] decimal QUANT_BC_PIS, [MarshalAs(UnmanagedType.Currency)] decimal ALIQ_PIS_R, [MarshalAs(UnmanagedType.Currency)] decimal VL_PIS, [MarshalAs(UnmanagedType.Currency)] decimal VL_BC_COFINS, [MarshalAs(UnmanagedType.Currency)] decimal ALIQ_COFINS_PERC, [MarshalAs(UnmanagedType.Currency)] decimal QUANT_BC_COFINS, [MarshalAs(UnmanagedType.Currency)] decimal ALIQ_COFINS_R, [MarshalAs(UnmanagedType.Currency)] decimal VL_COFINS);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "FIS_BlocoC190", SetLastError = true)]
		public static extern IntPtr RegistroC190(string cstIcms, string CFOP, string codObs, [MarshalAs(UnmanagedType.Currency)] decimal aliqIcms, [MarshalAs(UnmanagedType.Currency)] decimal vlOpr, [MarshalAs(UnmanagedType.Currency)] decimal vlBCICMS, [MarshalAs(UnmanagedType.Currency)] decimal vlICMS, [MarshalAs(UnmanagedType.Currency)] decimal vlBCICMSST, [MarshalAs(UnmanagedType.Currency)] decimal vlICMSST, [MarshalAs(UnmanagedType.Currency)] decimal vlRedBC, [MarshalAs(UnmanagedType.Currency)] decimal vlIPI);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "FIS_BlocoC400", SetLastError = true)]
		public static extern IntPtr RegistroC400(string codMod, string ecfMod, string ecfFab, string ecfCx);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "FIS_BlocoC405", SetLastError = true)]
		public static extern IntPtr RegistroC405(string dtDoc, string cro, string crz, string numCooFin, [MarshalAs(UnmanagedType.Currency)] decimal gtFin, [MarshalAs(UnmanagedType.Currency)] decimal vlBrt);

		/// <summary>
		/// nrTot is the only plain integer parameter in this class and crosses as a 32-bit int. The
		/// accumulated total beside it still uses the CURRENCY scale.
		/// </summary>
		[DllImport("Cybevia.SINPED.dll", EntryPoint = "FIS_BlocoC420", SetLastError = true)]
		public static extern IntPtr RegistroC420(string codTotPar, string descrNrTot, [MarshalAs(UnmanagedType.Currency)] decimal vlrAcumTot, int nrTot);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "FIS_BlocoC425", SetLastError = true)]
		public static extern IntPtr RegistroC425(string codItem, string pUnid, [MarshalAs(UnmanagedType.Currency)] decimal qtd, [MarshalAs(UnmanagedType.Currency)] decimal vlItem, [MarshalAs(UnmanagedType.Currency)] decimal vlPis, [MarshalAs(UnmanagedType.Currency)] decimal vlCofins);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "FIS_BlocoC460", SetLastError = true)]
		public static extern IntPtr RegistroC460(string codMod, string codSit, string numDoc, string dtDoc, string cpfCnpj, string nomAdq, [MarshalAs(UnmanagedType.Currency)] decimal vlDoc, [MarshalAs(UnmanagedType.Currency)] decimal vlPis, [MarshalAs(UnmanagedType.Currency)] decimal vlCofins);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "FIS_BlocoC470", SetLastError = true)]
		public static extern IntPtr RegistroC470(string codItem, string unid, string cfop, string cstIcms, [MarshalAs(UnmanagedType.Currency)] decimal qtd, [MarshalAs(UnmanagedType.Currency)] decimal qtdCanc, [MarshalAs(UnmanagedType.Currency)] decimal vlItem, [MarshalAs(UnmanagedType.Currency)] decimal aliqIcms, [MarshalAs(UnmanagedType.Currency)] decimal vlPis, [MarshalAs(UnmanagedType.Currency)] decimal vlCofins);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "FIS_BlocoC490", SetLastError = true)]
		public static extern IntPtr RegistroC490(string cstIcms, string cfop, string codObs, [MarshalAs(UnmanagedType.Currency)] decimal aliqIcms, [MarshalAs(UnmanagedType.Currency)] decimal vlOpr, [MarshalAs(UnmanagedType.Currency)] decimal vlBcIcms, [MarshalAs(UnmanagedType.Currency)] decimal vlIcms);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "FIS_BlocoD001", SetLastError = true)]
		public static extern IntPtr RegistroD001(string indMov);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "FIS_BlocoE001", SetLastError = true)]
		public static extern IntPtr RegistroE001(string indMov);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "FIS_BlocoE100", SetLastError = true)]
		public static extern IntPtr RegistroE100(string dtIni, string dtFin);

		/// <summary>
		/// All fourteen values are decimals with no names at the native boundary, so the order
		/// given here is the only thing that ties each amount to its field.
		/// </summary>
		[DllImport("Cybevia.SINPED.dll", EntryPoint = "FIS_BlocoE110", SetLastError = true)]
		public static extern IntPtr RegistroE110([MarshalAs(UnmanagedType.Currency)] decimal debEsp, [MarshalAs(UnmanagedType.Currency)] decimal vlAjCreditos, [MarshalAs(UnmanagedType.Currency)] decimal vlAjDebitos, [MarshalAs(UnmanagedType.Currency)] decimal vlEstornosCred, [MarshalAs(UnmanagedType.Currency)] decimal vlEstornosDeb, [MarshalAs(UnmanagedType.Currency)] decimal vlIcmsRecolher, [MarshalAs(UnmanagedType.Currency)] decimal vlSldApurado, [MarshalAs(UnmanagedType.Currency)] decimal vlSldCredorAnt, [MarshalAs(UnmanagedType.Currency)] decimal vlSldCredorTransportar, [MarshalAs(UnmanagedType.Currency)] decimal vlTotAjCreditos, [MarshalAs(UnmanagedType.Currency)] decimal vlTotAjDebitos, [MarshalAs(UnmanagedType.Currency)] decimal vlTotCreditos, [MarshalAs(UnmanagedType.Currency)] decimal vlTotDed, [MarshalAs(UnmanagedType.Currency)] decimal vlTotDebitos);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "FIS_BlocoE116", SetLastError = true)]
		public static extern IntPtr RegistroE116(string codOr, string dtVcto, string codRec, string numProc, string indProc, string proc, string txtCompl, string mesRef, [MarshalAs(UnmanagedType.Currency)] decimal vlOr);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "FIS_BlocoG001", SetLastError = true)]
		public static extern IntPtr RegistroG001(string indMov);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "FIS_BlocoH001", SetLastError = true)]
		public static extern IntPtr RegistroH001(string indMov);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "FIS_BlocoH005", SetLastError = true)]
		public static extern IntPtr RegistroH005(string dtInv, string motInv, [MarshalAs(UnmanagedType.Currency)] decimal vlInv);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "FIS_BlocoH010", SetLastError = true)]
		public static extern IntPtr RegistroH010(string codItem, string unid, string indProp, string codPart, string txtCompl, string codCta, [MarshalAs(UnmanagedType.Currency)] decimal qtd, [MarshalAs(UnmanagedType.Currency)] decimal vlUnit, [MarshalAs(UnmanagedType.Currency)] decimal vlItem, [MarshalAs(UnmanagedType.Currency)] decimal vlItemIR);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "FIS_BlocoH020", SetLastError = true)]
		public static extern IntPtr RegistroH020(string cstICMS, [MarshalAs(UnmanagedType.Currency)] decimal bcICMS, [MarshalAs(UnmanagedType.Currency)] decimal vlICMS);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "FIS_Bloco1001", SetLastError = true)]
		public static extern IntPtr Registro1001(string indMov);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "FIS_Bloco1010", SetLastError = true)]
		public static extern IntPtr Registro1010(string indAer, string indCart, string indCcrf, string indComb, string indEE, string indExp, string indForm, string indUsina, string indVA);

		/// <summary>
		/// The path passes as an ANSI string like every other text argument, so folder names with
		/// characters outside the code page may not resolve to the intended location.
		/// </summary>
		[DllImport("Cybevia.SINPED.dll", EntryPoint = "FIS_Gerar", SetLastError = true)]
		public static extern IntPtr FIS_Gerar(string caminhoArquivo);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "SIN_Registro10", SetLastError = true)]
		public static extern IntPtr SIN_Registro10(string CNPJ, string Inscricao, string Cidade, string CodigoConvenio, string RazaoSocial, string Estado, string NaturezaInformacoes, string Telefone, string DataInicial, string DataFinal, string FinalidadeArquivo);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "SIN_Registro11", SetLastError = true)]
		public static extern IntPtr SIN_Registro11(string Bairro, string Cep, string Endereco, string Complemento, string Numero, string Responsavel, string Telefone);

		/// <summary>
		/// Aliquota is a CURRENCY decimal like the amounts, so a rate is limited to four decimal
		/// places.
		/// </summary>
		[DllImport("Cybevia.SINPED.dll", EntryPoint = "SIN_Registro50", SetLastError = true)]
		public static extern IntPtr SIN_Registro50(string CPFCNPJ, string Inscricao, string DataDocumento, string UF, string Modelo, string Serie, string Numero, string Cfop, string EmissorDocumento, string Situacao, [MarshalAs(UnmanagedType.Currency)] decimal ValorContabil, [MarshalAs(UnmanagedType.Currency)] decimal BaseCalculo, [MarshalAs(UnmanagedType.Currency)] decimal Icms, [MarshalAs(UnmanagedType.Currency)] decimal Isentas, [MarshalAs(UnmanagedType.Currency)] decimal Outras, [MarshalAs(UnmanagedType.Currency)] decimal Aliquota);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "SIN_Registro54", SetLastError = true)]
		public static extern IntPtr SIN_Registro54(string CPFCNPJ, string Modelo, string Serie, string Numero, string Cfop, string CST, string NumeroItem, string Codigo, string Descricao, [MarshalAs(UnmanagedType.Currency)] decimal Quantidade, [MarshalAs(UnmanagedType.Currency)] decimal Valor, [MarshalAs(UnmanagedType.Currency)] decimal ValorDescontoDespesa, [MarshalAs(UnmanagedType.Currency)] decimal BasedeCalculo, [MarshalAs(UnmanagedType.Currency)] decimal BaseST, [MarshalAs(UnmanagedType.Currency)] decimal ValorIPI, [MarshalAs(UnmanagedType.Currency)] decimal Aliquota);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "SIN_Registro60A", SetLastError = true)]
		public static extern IntPtr SIN_Registro60A(string Emissao, string NumSerie, string StAliquota, [MarshalAs(UnmanagedType.Currency)] decimal Valor);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "SIN_Registro60D", SetLastError = true)]
		public static extern IntPtr SIN_Registro60D(string Emissao, string NumSerie, string Codigo, string StAliquota, [MarshalAs(UnmanagedType.Currency)] decimal Quantidade, [MarshalAs(UnmanagedType.Currency)] decimal Valor, [MarshalAs(UnmanagedType.Currency)] decimal BaseDeCalculo, [MarshalAs(UnmanagedType.Currency)] decimal ValorIcms);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "SIN_Registro60M", SetLastError = true)]
		public static extern IntPtr SIN_Registro60M(string Emissao, string NumSerie, string NumOrdem, string ModeloDoc, string CooInicial, string CooFinal, string CRZ, string CRO, [MarshalAs(UnmanagedType.Currency)] decimal VendaBruta, [MarshalAs(UnmanagedType.Currency)] decimal ValorGT);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "SIN_Registro60R", SetLastError = true)]
		public static extern IntPtr SIN_Registro60R(string Aliquota, string Codigo, string MesAno, [MarshalAs(UnmanagedType.Currency)] decimal BaseCalculo, [MarshalAs(UnmanagedType.Currency)] decimal Qtd, [MarshalAs(UnmanagedType.Currency)] decimal Valor);

		[DllImport("Cybevia.SINPED.dll", EntryPoint = "SIN_Registro75", SetLastError = true)]
		public static extern IntPtr SIN_Registro75(string Codigo, string DataInicial, string DataFinal, string Descricao, string NCM, string Unidade, [MarshalAs(UnmanagedType.Currency)] decimal AliquotaICMS, [MarshalAs(UnmanagedType.Currency)] decimal AliquotaIPI, [MarshalAs(UnmanagedType.Currency)] decimal BaseST, [MarshalAs(UnmanagedType.Currency)] decimal Reducao);

		/// <summary>
		/// SIN_Gerar takes its own path argument, separate from FIS_Gerar, so each file format is
		/// written by its own call.
		/// </summary>
		[DllImport("Cybevia.SINPED.dll", EntryPoint = "SIN_Gerar", SetLastError = true)]
		public static extern IntPtr SIN_Gerar(string CaminhoArquivo);

	}
}

namespace Cybevia.SINPED.Interop.Enums
{
	/// <summary>
	/// The numeric value of this enum and of those that follow is a position, not the code written
	/// to the file; the code appears in each member's comment. Here both happen to match, but in
	/// several later enums they differ, so casting a member to int does not give its code.
	/// </summary>
	public enum CodFinEnum
	{
		/// <summary>
		/// 0 - Remessa do arquivo original
		/// </summary>
		raOriginal = 0,
		/// <summary>
		/// 1 - Remessa do arquivo substituto
		/// </summary>
		raSubstituto = 1
	}

	/// <summary>
	/// The file codes have two digits (00 to 08), while the enum values are 0 to 8. The leading
	/// zero must come from formatting, not from the value itself.
	/// </summary>
	public enum CodSitEnum
	{
		/// <summary>
		/// 00 – Documento regular 
		/// </summary>
		sdRegular = 0,
		/// <summary>
		/// 01 – Escrituração extemporânea de documento regular 
		/// </summary>
		sdExtempRegular = 1,
		/// <summary>
		/// 02 – Documento cancelado 
		/// </summary>
		sdCancelado = 2,
		/// <summary>
		/// 03 – Escrituração extemporânea de documento cancelado
		/// </summary>
		sdCanceladoExtemp = 3,
		/// <summary>
		/// 04 – NF-e ou CT-e denegada
		/// </summary>
		sdDoctoDenegado = 4,
		/// <summary>
		/// 05 – NF-e ou CT-e – Numeração inutilizada
		/// </summary>
		sdDoctoNumInutilizada = 5,
		/// <summary>
		/// 06 – Documento Fiscal Complementar
		/// </summary>
		sdFiscalCompl = 6,
		/// <summary>
		/// 07 – Escrituração extemporânea de documento complementar
		/// </summary>
		sdExtempCompl = 7,
		/// <summary>
		/// 08 – Documento Fiscal emitido com base em Regime Especial ou Norma Específica
		/// </summary>
		sdRegimeEspecNEsp = 8
	}

	/// <summary>
	/// The enum values run 0 to 9 and 16 to 25, but the version codes they stand for run 100 to
	/// 109 and 116 to 125. For example, vlVersao105 is 5 and stands for code 105.
	/// </summary>
	public enum CodVerEnum
	{
		/// <summary>
		/// 100 - Versão do Leiaute 020. Efeitos a Partir de 01/01/2016!
		/// </summary>
		vlVersao100 = 0,
		/// <summary>
		/// 101 - Versão do Leiaute 019. Efeitos até 31/12/2015.
		/// </summary>
		vlVersao101 = 1,
		/// <summary>
		/// 102 - Versão do Leiaute 020A. Efeitos até 31/12/2015.
		/// </summary>
		vlVersao102 = 2,
		/// <summary>
		/// 103 - Versão do Leiaute 020B. Efeitos até 31/12/2015.
		/// </summary>
		vlVersao103 = 3,
		/// <summary>
		/// 104 - Versão do Leiaute 020C. Efeitos até 31/12/2015.
		/// </summary>
		vlVersao104 = 4,
		/// <summary>
		/// 105 - Versão do Leiaute 020D. Efeitos até 31/12/2015.
		/// </summary>
		vlVersao105 = 5,
		/// <summary>
		/// 106 - Versão do Leiaute 020E. Efeitos até 31/12/2015.
		/// </summary>
		vlVersao106 = 6,
		/// <summary>
		/// 107 - Versão do Leiaute 021. Efeitos até 31/12/2015.
		/// </summary>
		vlVersao107 = 7,
		/// <summary>
		/// 108 - Versão do Leiaute 022/023. Efeitos até 31/12/2015.
		/// </summary>
		vlVersao108 = 8,
		/// <summary>
		/// 109 - Versão do Leiaute 024. Efeitos até 31/12/2015.		
		/// </summary>
		vlVersao109 = 9,
		/// <summary>
		/// 116 - Código de versão 017 no arquivo.
		/// </summary>
		vlVersao116 = 16,
		/// <summary>
		/// 117 - Código de versão 018 no arquivo.
		/// </summary>
		vlVersao117 = 17,
		/// <summary>
		/// 118 - Código de versão 019 no arquivo.
		/// </summary>
		vlVersao118 = 18,
		/// <summary>
		/// 119 - Código de versão 020 no arquivo.
		/// </summary>
		vlVersao119 = 19,
		/// <summary>
		/// 120 - Código de versão 021 no arquivo.
		/// </summary>
		vlVersao120 = 20,
		/// <summary>
		/// 121 - Código de versão 022 no arquivo.
		/// </summary>
		vlVersao121 = 21,
		/// <summary>
		/// 122 - Código de versão 023 no arquivo.
		/// </summary>
		vlVersao122 = 22,
		/// <summary>
		/// 123 - Código de versão 024 no arquivo.
		/// </summary>
		vlVersao123 = 23,
		/// <summary>
		/// 124 - Código de versão 025 no arquivo.
		/// </summary>
		vlVersao124 = 24,
		/// <summary>
		/// 125 - Código de versão 026 no arquivo.
		/// </summary>
		vlVersao125 = 25
	}

	/// <summary>
	/// The enum value and the written code match here (0 and 1).
	/// </summary>
	public enum IndAtivEnum
	{
		/// <summary>
		/// 0 - Industrial ou equiparado a industrial
		/// </summary>
		atIndustrial = 0,
		/// <summary>
		/// 1 - Outros
		/// </summary>
		atOutros = 1
	}

	/// <summary>
	/// The enum value and the written code match here (0 and 1).
	/// </summary>
	public enum IndEmitEnum
	{
	/// <summary>
	/// 0 - Emissão própria
	/// </summary>
		edEmissaoPropria = 0,
		/// <summary>
		/// 1 - Terceiros
		/// </summary>
		edTerceiros = 1
	}

	/// <summary>
	/// Members 0 to 2 carry the code in their comment and match their value.
	/// </summary>
	public enum IndFrtEnum
	{
	/// <summary>
	/// 0 - Por conta de emitente;
	/// </summary>
		tfPorContaEmitente = 0,
		/// <summary>
		/// 1 - Por conta de destinatário;
		/// </summary>
		tfPorContaDestinatario = 1,
		/// <summary>
		/// 2 - Por conta de terceiros;
		/// </summary>
		tfPorContaTerceiros = 2,
		/// <summary>
		/// This member and the next carry no code comment. Their numbers only continue the
		/// positional order.
		/// </summary>
		tfSemCobrancaFrete = 3,
		tfNenhum = 4
	}

	/// <summary>
	/// A value of 0 means the block carries data and 1 means it is empty. This is the reverse of
	/// reading the value as a count or a flag for "has data".
	/// </summary>
	public enum IndMovEnum
	{
		/// <summary>
		/// 0 - Bloco com Dados Informados;
		/// </summary>
		imComDados = 0,
		/// <summary>
		/// 1 - Bloco sem Dados 
		/// </summary>
		imSemDados = 1
	}

	/// <summary>
	/// INDICADOR DO TIPO DE OPERACAO da Nota Fiscal
	/// </summary>
	public enum IndOperEnum
	{
		/// <summary>
		/// 0 - Entrada
		/// </summary>
		tpEntradaAquisicao = 0,
		/// <summary>
		/// 1 - Saída
		/// </summary>
		tpSaidaPrestacao = 1
	}

	/// <summary>
	/// The profile codes are letters A, B and C, held here as 0, 1 and 2. A numeric cast yields a
	/// digit, not the letter.
	/// </summary>
	public enum IndPerfilEnum
	{
		/// <summary>
		/// A - Perfil A
		/// </summary>
		pfPerfilA = 0,
		/// <summary>
		/// B - Perfil B
		/// </summary>
		pfPerfilB = 1,
		/// <summary>
		/// C - Perfil C
		/// </summary>
		pfPerfilC = 2
	}

	/// <summary>
	/// Values 0 to 3 match their codes, but tpNenhum is 4 while its code is 9. Converting by cast
	/// would write 4 for "Nenhum".
	/// </summary>
	public enum IndPgtoEnum
	{
		/// <summary>
		/// 0 - À Vista
		/// </summary>
		tpVista = 0,
		/// <summary>
		/// 1 - À Prazo
		/// </summary>
		tpPrazo = 1,
		/// <summary>
		/// 2 - Outros
		/// </summary>
		tpOutros = 2,
		/// <summary>
		/// 3 - Sem Pagamento
		/// </summary>
		tpSemPagamento = 3,
		/// <summary>
		/// 9 - Nenhum
		/// </summary>
		tpNenhum = 4
	}

	/// <summary>
	/// The enum value and the written code match here (0 to 2).
	/// </summary>
	public enum IndPropEnum
	{
		/// <summary>
		/// 0 - Informante
		/// </summary>
		piInformante = 0,
		/// <summary>
		/// 1 - Informado em poder de Terceiros
		/// </summary>
		piInformanteNoTerceiro = 1,
		/// <summary>
		/// 2- Terceiros em poder do Informante
		/// </summary>
		piTerceiroNoInformante = 2
	}

	/// <summary>
	/// Each value is one less than its code: miFinalPeriodo is 0 for code 01, and
	/// miDeterminacaoFisco is 4 for code 04.
	/// </summary>
	public enum MotInvEnum
	{
		/// <summary>
		/// 01 - No final do período
		/// </summary>
		miFinalPeriodo = 0,
		/// <summary>
		/// 02 - Por mudança de forma de tributação da mercadoria (ICMS)
		/// </summary>
		miMudancaTributacao = 1,
		/// <summary>
		/// 03 - Em decorrência de solicitação de baixa cadastral, alteração de regime de pagamento ou de forma de tributação
		/// </summary>
		miBaixaCadastral = 2,
		/// <summary>
		/// This member shares code 03 with miBaixaCadastral under the comment above, so two enum
		/// values lead to the same written code.
		/// </summary>
		miRegimePagamento = 3,
		/// <summary>
		/// 04 - Por determinação dos fiscos
		/// </summary>
		miDeterminacaoFisco = 4
	}

	/// <summary>
	/// Values 0 to 3 match their codes, but opOutros is 4 for code 9.
	/// </summary>
	public enum OrigemProcessoEnum
	{
		/// <summary>
		/// 0 – Sefaz;      
		/// </summary>
		opSefaz = 0,
		/// <summary>
		/// 1 – Justiça Federal;
		/// </summary>
		opJusticaFederal = 1,
		/// <summary>
		/// 2 – Justiça Estadual;
		/// </summary>
		opJusticaEstadual = 2,
		/// <summary>
		/// 3 – Secex/RFB, CAMEX, SECINT, MDIC;
		/// </summary>
		opSecexRFB = 3,
		/// <summary>
		/// 9 – Outros
		/// </summary>
		opOutros = 4,
		/// <summary>
		/// opNenhum has no code comment and sits after opOutros at 5.
		/// </summary>
		opNenhum = 5
	}

	/// <summary>
	/// Values 0 to 10 match their codes, but tiOutras is 11 for code 99. A cast would write 11
	/// instead of 99.
	/// </summary>
	public enum TipoItemEnum
	{
		/// <summary>
		/// 0 - Mercadoria para Revenda;
		/// </summary>
		tiMercadoriaRevenda = 0,
		/// <summary>
		/// 1 - Matéria-Prima;
		/// </summary>
		tiMateriaPrima = 1,
		/// <summary>
		/// 2 - Embalagem;
		/// </summary>
		tiEmbalagem = 2,
		/// <summary>
		/// 3 - Produto em Processo;
		/// </summary>
		tiProdutoProcesso = 3,
		/// <summary>
		/// 4 - Produto Acabado; 
		/// </summary>
		tiProdutoAcabado = 4,
		/// <summary>
		/// 5 - Subproduto;
		/// </summary>
		tiSubproduto = 5,
		/// <summary>
		/// 6 - Produto Intermediário;
		/// </summary>
		tiProdutoIntermediario = 6,
		/// <summary>
		/// 7 - Material de Uso e Consumo;
		/// </summary>
		tiMaterialConsumo = 7,
		/// <summary>
		/// 8 - Ativo Imobilizado:
		/// </summary>
		tiAtivoImobilizado = 8,
		/// <summary>
		/// 9 - Serviços;
		/// </summary>
		tiServicos = 9,
		/// <summary>
		/// 10 - Outros Insumos
		/// </summary>
		tiOutrosInsumos = 10,
		/// <summary>
		/// 99 - Outras
		/// </summary>
		tiOutras = 11
	}

}
