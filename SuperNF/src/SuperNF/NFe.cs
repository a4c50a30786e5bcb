/*
 * Builds, sends and services NF-e/NFC-e invoices through a native library called by P/Invoke,
 * behind a COM-visible class. Callers fill the section objects (Ide, Emit, Dest, Transp, Cobr,
 * Total, InfAdic, Exporta), add items and payments with AdcDet and AdcPag, then call Gerar or
 * Enviar. Both go through MontarNFe, which initializes the library and pushes each section in a
 * fixed order; the first call that returns false stops the build and writes Status -1 plus the
 * library's last error into Retorno. The library keeps what it was given between calls, which is
 * why argument-less calls such as DLLGerar, DLLGetXML and DLLEnviar come after MontarNFe. Event,
 * query, download and printing methods each initialize again and parse a pipe-separated text reply
 * into an NFeRetornoEvento or similar result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using Cybevia.NFe.Interop.Classes.NFe;
using Cybevia.NFe.Interop.Enums;
using Cybevia.NFe.Interop.Interfaces.NFe;
using SuperNF.Classes;
using SuperNF.Interfaces;
using SuperNF.Interfaces.NFe;

namespace SuperNF
{
    /// <summary>
    /// Classe principal para emissão de NF-e/NFC-e do Cybevia
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class NFe : INFe
    {
        #region DLL FUNCTIONS

        //função para inicializar a Biblioteca do Cybevia NFe
        [DllImport("Cybevia.NFe.dll", EntryPoint = "Inicializar", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool DLLInicializar(string certificado, string WSUF, string chave,
                int tipoAmbiente, string idToken, string CSC, string Biblioteca);

        //função para montar o identificador da Nota Fiscal seguindo as posições do Manual
        [DllImport("Cybevia.NFe.dll", EntryPoint = "Identificador", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool DLLIdentificador(
            int cUF, int cNF, int indPag, int mode, int serie, int nNF, int tpNF,
            int idDest, int tpImp, int tpEmis, int cDV, int tpAmb,
            int finNFe, int indFinal, int indPres, int procEmi,
            string natOp, string dhEmi, string dhSaiEnt, string cMunFG,
            string NFref, string verProc, string dhCont, string xJust);

        //função para montar o emitente seguindo as posições do Manual
        [DllImport("Cybevia.NFe.dll", EntryPoint = "Emitente", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool DLLEmitente(
            string CNPJCPF, string xNome, string xFant, string xLgr, string nro, string xCpl,
            string xBairro, string cMun, string xMun, string UF, string  CEP,
            string cPais, string xPais, string Fone, string IE,
            string IEST, string IM, string CNAE, string CRT);

        //função para montar o destinatario seguindo pelo Manual
        [DllImport("Cybevia.NFe.dll", EntryPoint = "Destinatario", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool DLLDestinatario(
            string CNPJCPF, string idEstrangeiro, string xNome, string xLgr, string nro, string xCpl,
            string xBairro, string xMun, string UF, string xPais, string fone,
            string indIEDest, string IE, string ISUF, string IM, string Email,
            int cMun, int CEP, int cPais);

        //função para montar os produtos seguindo as posições do Manual
        [DllImport("Cybevia.NFe.dll", EntryPoint = "Produto", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool DLLProduto(
            string cProd, string cEAN, string xProd, string NCM, string NVE, string EXTIPI, string uCom,
            string cEANTrib, string uTrib, string DI, string detExport, string detEspecifico, string xPed, string nItemPed,
            string nFCI, int CFOP, int indTot, int nItem, double qCom, double vUnCom, double vProd, double qTrib,
            double vUnTrib, double vFrete, double vSeg, double vDesc, double vOutros, string cProdANP,
            string UFcons, string CODIF, string qTemp, string CEST);

        //função para informar os dados do ICMS utilizado no produto
        [DllImport("Cybevia.NFe.dll", EntryPoint = "ICMS", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool DLLICMS(
            string orig, string CST, string UFST, int nItem, int modBC,
            int modBCST, int motDesICMS, double pRedBC, double vBC, double pICMS,
            double vICMS, double pMVAST, double pRedBCST, double vBCST, double pICMSST,
            double vICMSST, double vBCSTRet, double vBCSTDest, double vICMSSTDest, double vICMSSTRet,
            double pBCOp, double pCredSN, double vCredICMSSN, double vICMSDeson,
            double iICMSOp, double pDif, double vICMSDif, double totalTrib);

        //função para informar os dados do ICMS UF DEST utilizado no produto
        [DllImport("Cybevia.NFe.dll", EntryPoint = "ICMSUFDest", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool DLLICMSUFDest(
            double vBCUFDest, double pFCPUFDest, double pICMSUFDest,
            double pICMSInter, double pICMSInterPart, double vFCPUFDest,
            double vICMSUFDest, double vICMSUFRemet);

        //função para informar os dados do PIS utilizado no produto
        [DllImport("Cybevia.NFe.dll", EntryPoint = "PIS", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool DLLPIS(int numItem, string CST, double vBC, double pPIS, double vPIS, double qBCProd, double vAliqProd);

        //função para informar os dados do PIS ST utilizado no produto
        [DllImport("Cybevia.NFe.dll", EntryPoint = "PISST", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool DLLPISST(int numItem, double vBC, double pPIS, double vPIS, double qBCProd, double vALiqProd);

        //função para informar os dados do COFINS utilizado no produto
        [DllImport("Cybevia.NFe.dll", EntryPoint = "COFINS", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool DLLCOFINS(int nItem, string CST, double vBC, double pCOFINS, double vCOFINS, double qBCProd, double vAliqProd, double vBCProd);

        //função para informar os dados do COFINS ST utilizado no produto
        [DllImport("Cybevia.NFe.dll", EntryPoint = "COFINSST", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool DLLCOFINSST(int nItem, double vBC, double pCOFINS, double vCOFINS, double qBCProd, double vAliqProd);

        //função para informar os dados do IPI utilizado no produto
        [DllImport("Cybevia.NFe.dll", EntryPoint = "IPI", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool DLLIPI(int nItem, string clEnq, string CNPJProd, string cSelo,
            double qSelo, string cEnq, string CST, double vBC,
            double pIPI, double vIPI, double qUnid, double vUnid);

        /// <summary>
        /// Sends the invoice totals exactly as the caller set them in Total.ICMS; MontarNFe does
        /// not sum them from the items, and nothing here checks them against the item values.
        /// </summary>
        [DllImport("Cybevia.NFe.dll", EntryPoint = "TotalICMS", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool DLLTotal(double vBC, double vICMS, double vBCST, double vST,
            double vProd, double vFrete, double vSeg, double vDesc, double vII, double vIPI, double vPIS,
            double vCOFINS, double vOutro, double vNF, double vTotTrib, double vICMSDeson, double vFCPUFDest,
            double vICMSUFDest, double vICMSUFRemet);

        //função para informar os dados do pagamento feito na nota
        [DllImport("Cybevia.NFe.dll", EntryPoint = "Pagamento", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool DLLPagamento(string iPag, string CNPJ_Cart, string Band_Cart, string Aut_Cart, double vPag);

        //função para informar os dados do Transportador da nota
        [DllImport("Cybevia.NFe.dll", EntryPoint = "Transp", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool DLLTransp(string cnpjCpf, string xNome, string ie, string xLgr, string xMun, string UF, int indFrete);

        //função para realizar o envio da NF-e
        [DllImport("Cybevia.NFe.dll", EntryPoint = "Enviar", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool DLLEnviar(int nLote);

        /// <summary>
        /// Returns a pointer to the library's text for its last failure; GetUltimoErro reads it,
        /// and each failing step of MontarNFe appends it to Retorno.Mensagem.
        /// </summary>
        [DllImport("Cybevia.NFe.dll", EntryPoint = "GetUltimoErro", SetLastError = true)]
        private static extern IntPtr DLLGetUltimoErro();
        /// <summary>
        /// Returns a pointer to the raw text reply of the last operation, which GetDadosRetorno
        /// hands to DadosRetorno.ParseRetorno.
        /// </summary>
        [DllImport("Cybevia.NFe.dll", EntryPoint = "GetRetorno", SetLastError = true)]
        private static extern IntPtr DLLGetRetorno();

        /// <summary>
        /// Takes an integer and returns bool; with no MarshalAs attribute the return is marshaled
        /// as a four-byte Win32 BOOL rather than the one-byte I1 used above.
        /// </summary>
        [DllImport("Cybevia.NFe.dll", EntryPoint = "TesteString", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool TesteString(int teste);

        /// <summary>
        /// Takes the CSC token as one string and returns a pointer to the consultation URL text;
        /// GetURL builds the argument from NumeroToken followed by CodigoToken.
        /// </summary>
        [DllImport("Cybevia.NFe.dll", EntryPoint = "GetURL", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr DLLGetUrl(string token);

        /// <summary>
        /// Opens the billing group with nFat and the original, discount and net values; MontarNFe
        /// calls it once, before the duplicates, and only when Cobr.Dup has entries.
        /// </summary>
        [DllImport("Cybevia.NFe.dll", EntryPoint = "Fatura", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool DLLFatura(string nFat, double vOrig, double vDesc, double vLiq);

        /// <summary>
        /// Adds one duplicate with number, due date as text and value, once per Cobr.Dup entry
        /// after DLLFatura. No MarshalAs attribute is given, so the return is marshaled as a
        /// four-byte BOOL.
        /// </summary>
        [DllImport("Cybevia.NFe.dll", EntryPoint = "Duplicata", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool DLLDuplicata(string nDup, string dVenc, double vDup);

        /// <summary>
        /// Generates the invoice from the data MontarNFe pushed beforehand; it takes no arguments
        /// because the library keeps that data between calls.
        /// </summary>
        [DllImport("Cybevia.NFe.dll", EntryPoint = "Gerar", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool DLLGerar();

        /// <summary>
        /// Returns a pointer to the XML the library currently holds; ParseXML copies the text into
        /// XmlNfe.
        /// </summary>
        [DllImport("Cybevia.NFe.dll", EntryPoint = "GetXML", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr DLLGetXML();

        /// <summary>
        /// Passes a field name and text pair through the ObsCont entry point and returns a one-byte
        /// success flag.
        /// </summary>
        [DllImport("Cybevia.NFe.dll", EntryPoint = "ObsCont", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool DLLObsCont(string campo, string texto);

        /// <summary>
        /// Same field name and text pair shape as DLLObsCont, through the ObsFisco entry point.
        /// </summary>
        [DllImport("Cybevia.NFe.dll", EntryPoint = "ObsFisco", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool DLLObsFisco(string campo, string texto);

        /// <summary>
        /// Sends the two additional-information texts through the InfoAdc entry point; MontarNFe
        /// calls it only when at least one of them is non-empty.
        /// </summary>
        [DllImport("Cybevia.NFe.dll", EntryPoint = "InfoAdc", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool DLLInfoAdic(string infoAdFisco, string infoCpl);

        /// <summary>
        /// Sends the CartaCorrecao event for the given XML and key and returns a pointer to a
        /// pipe-separated reply, which CartaCorrecao splits into status, reason and XML.
        /// </summary>
        [DllImport("Cybevia.NFe.dll", EntryPoint = "CartaCorrecao", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr DLLCartaCorrecao(string xmlNFe, string chNFe, string CNPJ, string seqEvento, string dhEvento, string Correcao);

        /// <summary>
        /// Sends a cancellation for the access key with its protocol and justification; the
        /// seven-field pipe-separated reply is parsed by CancelarNFe.
        /// </summary>
        [DllImport("Cybevia.NFe.dll", EntryPoint = "CancelarNFe", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr DLLCancelarNFe(string chNFe, string CNPJ, string dhEvento, string xJust, string Protocolo, string xmlNFe);

        /// <summary>
        /// Argument-less binding of ImprimirDANFE with a one-byte bool return; the IntPtr
        /// declaration further down binds the same entry point with a flag argument and a text
        /// return.
        /// </summary>
        [DllImport("Cybevia.NFe.dll", EntryPoint = "ImprimirDANFE", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool DLLImprimirDANFE();

        /// <summary>
        /// Passes a referenced document as a type and a number, both as text, with a one-byte
        /// success flag.
        /// </summary>
        [DllImport("Cybevia.NFe.dll", EntryPoint = "DocumentoReferenciado", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool DLLDocumentoReferenciado(string tipo, string numeroDocumento);

        /// <summary>
        /// Queries the service status; StatusServico reads the reply's first field as a numeric
        /// status and the second as its message.
        /// </summary>
        [DllImport("Cybevia.NFe.dll", EntryPoint = "StatusServico", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr DLLStatusServico();

        /// <summary>
        /// Queries an NF-e by access key; ConsultarNF reads the reply's first three fields as
        /// status, protocol and receipt date-time.
        /// </summary>
        [DllImport("Cybevia.NFe.dll", EntryPoint = "ConsultarNFe", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr DLLConsultarNF(string chaveNF);

        /// <summary>
        /// Queries using the full NF-e XML instead of the key; ConsultarXMLNFe reads the protocol
        /// XML from a fourth field.
        /// </summary>
        [DllImport("Cybevia.NFe.dll", EntryPoint = "ConsultarXMLNFe", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr DLLConsultarXMLNFe(string xmlNFe);

        /// <summary>
        /// Signs the given XML and returns a pointer to the result text, which AssinarXML returns
        /// unchanged.
        /// </summary>
        [DllImport("Cybevia.NFe.dll", EntryPoint = "AssinarXML", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr DLLAssinarXML(string xmlNFe);

	    /// <summary>
	    /// Requests that a range of numbers be voided; every argument, including year, series and
	    /// the numbers, is passed as text.
	    /// </summary>
	    [DllImport("Cybevia.NFe.dll", EntryPoint = "InutilizarNumeracao", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr DLLInutilizarNumeracao(string cnpj, string ano, string serie, string modelo, string numeroInicial, string numeroFinal, string justificativa);

		/// <summary>
		/// Runs a distribution query from the given last NSU or a specific NSU; the reply gives
		/// status, reason, last NSU and record count, and records are then read by position through
		/// DLLRetornarDadosDFe.
		/// </summary>
		[DllImport("Cybevia.NFe.dll", EntryPoint = "DistribuicaoDFe", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr DLLDistribuicaoDFe(string ufAutor, string cnpj, string ultimoNSU, string nsuEspecifico);

		/// <summary>
		/// Returns the record at the given position as pipe-separated text; RetornarDadosDFe needs
		/// at least nine fields from it.
		/// </summary>
		[DllImport("Cybevia.NFe.dll", EntryPoint = "RetornarDadosDFe", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr DLLRetornarDadosDFe(int posicao);

        /// <summary>
        /// Downloads an NF-e by access key for the CNPJ; DownloadXML reads status, reason and an
        /// XML whose root is expected to be retDownloadNFe.
        /// </summary>
        [DllImport("Cybevia.NFe.dll", EntryPoint = "DownloadXML", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr DLLDownloadXML(string chaveAcesso, string CNPJ);

		/// <summary>
		/// Sends a generic event with type, date-time and organ code as text; the reply uses the
		/// same six-field layout that CartaCorrecao parses.
		/// </summary>
		[DllImport("Cybevia.NFe.dll", EntryPoint = "EventoNFe", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr DLLEventoNFe(string chNFe, string CNPJ, string dhEvento, string xJust, string protocolo, string tpEvento, string cOrgao);


        /// <summary>
        /// Prints the NFC-e to an ESC/POS printer from model, port, speed and code page, all as
        /// text, and returns a pointer to a reply text.
        /// </summary>
        [DllImport("Cybevia.NFe.dll", EntryPoint = "ImprimirNFCeESCPOS", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr DLLImprimirNFCeESCPOS(string modelo, string porta, string velocidade, string codePage);

        /// <summary>
        /// Saves the DANFE to the given file; SalvarPDF treats the reply "OK" as success and raises
        /// any other text as an exception message.
        /// </summary>
        [DllImport("Cybevia.NFe.dll", EntryPoint = "SalvarDANFE", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr DLLSalvarDANFE(string arquivo);

        /// <summary>
        /// Binds the same ImprimirDANFE entry point as the declaration above, but passes a one-byte
        /// flag and reads the return as a pointer to text, which ImprimirDANFE(bool) compares with
        /// "OK".
        /// </summary>
        [DllImport("Cybevia.NFe.dll", EntryPoint = "ImprimirDANFE", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr DLLImprimirDANFE([MarshalAs(UnmanagedType.I1)] bool imprimirDireto);

        /// <summary>
        /// Sets a named library parameter; Inicializar uses it for SenhaCertificado and does not
        /// read its reply.
        /// </summary>
        [DllImport("Cybevia.NFe.dll", EntryPoint = "InformarParametro", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr DLLInformarParametro(string NomeParametro, string ValorParametro);

        /// <summary>
        /// Adds one volume group (qVol, esp, marca, nVol and the net and gross weights), once per
        /// Transp.vol entry; its bool return has no MarshalAs attribute.
        /// </summary>
        [DllImport("Cybevia.NFe.dll", EntryPoint = "Volumes", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool DLLVol(int qVol,string esp, string marca, string nVol, double pesoL, double pesoB);

        /// <summary>
        /// Adds one trailer (placa, UF, RNTC), once per Transp.reboque entry.
        /// </summary>
        [DllImport("Cybevia.NFe.dll", EntryPoint = "Reboque", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool DLLReboque(string xPlaca, string xUF, string xRNTC);

        /// <summary>
        /// Sends Exporta's UFembarq, xLocEmbarq and xLocDespacho; MontarNFe makes this call on
        /// every build.
        /// </summary>
        [DllImport("Cybevia.NFe.dll", EntryPoint = "Exporta", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool DLLExporta(string ufEmbarque, string localEmbarque, string localDespacho);

        /// <summary>
        /// Adds one producer reference, once per entry of Ide.NFref.NFRefProdutor, with cUF, serie
        /// and nNF as integers and the rest as text.
        /// </summary>
        [DllImport("Cybevia.NFe.dll", EntryPoint = "NFRefProd", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool DLLNFRefProd(string AAMM, string CNPJCPF, string IE, string modelo, int cUF, int serie, int nNF);

        /// <summary>
        /// Adds a reference to another NF-e by its access key; MontarNFe calls it only when
        /// Ide.NFref.NFeRef is non-empty.
        /// </summary>
        [DllImport("Cybevia.NFe.dll", EntryPoint = "NFRefNFe", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool DLLNFRefNFe(string chaveAcesso);


        #endregion

        #region PROPRIEDADES

        /// <summary>
        /// Classe do Emitente
        /// </summary>
        public INFeEmit Emit { get; private set; }
        /// <summary>
        /// Classe do Destinatario
        /// </summary>
        public INFeDest Dest { get; set; }
        /// <summary>
        /// Classe de Identificação da NF-e
        /// </summary>
        public INFeIde Ide { get; private set; }
        /// <summary>
        /// Classe de Transporte da NF-e
        /// </summary>
        public INFeTransp Transp { get; set; }
        /// <summary>
        /// Classe de Cobrança
        /// </summary>
        public INFeCobr Cobr { get; set; }
        /// <summary>
        /// Classe de Total da NF-e
        /// </summary>
        public INFeTotal Total { get; private set; }
        /// <summary>
        /// Classe de Retorno após enviar a NF-e
        /// </summary>
        public INFeRetorno Retorno { get; private set; }
        /// <summary>
        /// Unidade da Federação para envio da NF-e
        /// </summary>
        public string UFWebServices { get; set; }
        /// <summary>
        /// Certificado A1 para envio da NF-e
        /// </summary>
        public string Certificado { get; set; }
        /// <summary>
        /// URL para consulta caso o consumidor final deseje
        /// </summary>
        public string URLNFCE { get; set; }
        /// <summary>
        /// Licença para utilização do Cybevia.NFe. Licença não deve ser informada quando utilizando a versão da Cybevia.
        /// </summary>
        public string Licenca { get; set; }
        /// <summary>
        /// Produtos da NF-e
        /// </summary>
        [ComVisible(false)]
        public IList ListaProdutos { get; private set; }
        /// <summary>
        /// Pagamento da NF-e
        /// </summary>
        [ComVisible(false)]
        public IList ListaPagamentos { get; private set; }

        /// <summary>
        /// Número do token do CSC
        /// </summary>
        public string NumeroToken { get; set; }
        /// <summary>
        /// Código do token do CSC
        /// </summary>
        public string CodigoToken { get; set; }
        /// <summary>
        /// Preenche automaticamente o destinatario com CPF e Nome para Consumidor Final
        /// </summary>
        public bool ConsumidorFinal { get; set; }
        /// <summary>
        /// Total de Tributos Aproximados
        /// </summary>
        public decimal TotalTributos { get; set; }

        /// <summary>
        /// Text of the XML as last read from the library by ParseXML; Gerar, Enviar and RetornarXML
        /// refresh it.
        /// </summary>
        public string XmlNfe { get; set; }

        /// <summary>
        /// Sent by MontarNFe only when infAdFisco or infCpl is non-empty.
        /// </summary>
        public INFeInfAdic InfAdic { get; set; }

        /// <summary>
        /// Inicializar passes it to the library as the SenhaCertificado parameter, and only when it
        /// is non-empty.
        /// </summary>
        public string CertificadoSenha { get; set; }

        /// <summary>
        /// Sent on every build through DLLExporta, whatever its fields hold.
        /// </summary>
        public INFeExporta Exporta { get; set; }

        /// <summary>
        /// Its member name, through ToString, is the last argument of every DLLInicializar call;
        /// the constructor sets libCapicom.
        /// </summary>
        public TipoBibliotecaEnum Biblioteca { get; set; }
        #endregion

        #region METODOS

        /// <summary>
        /// Items, payments (with ListaProdutos and ListaPagamentos), totals and return data are
        /// cleared, and the invoice is marked as not built. The other sections are kept.
        /// </summary>
        public bool LimparDados()
        {
            // listaDet and listaPag are what MontarNFe sends, while ListaProdutos and
            // ListaPagamentos are the parallel views filled by AdcDet and AdcPag, so all four are
            // cleared together.
            listaDet.Clear();
            listaPag.Clear();
            ListaProdutos.Clear();
            ListaPagamentos.Clear();
            // With the flag cleared, the next ImprimirDANFE() rebuilds before printing instead of
            // printing what the library held from the old data.
            gerouNFe = false;

            // New objects replace the totals and return data, so callers still holding the old
            // Total or Retorno references keep seeing the old values.
            Total = new NFeTotal();
            Retorno = new NFeRetorno();

            return true;
        }

        /// <summary>
        /// Adds the item to the list MontarNFe sends and its product to ListaProdutos. detalhe and
        /// its Prod are dereferenced, so neither may be null; MontarNFe's loop casts each entry to
        /// NFeDet, and a product that is not an NFeProd is added to ListaProdutos as null through
        /// the as-cast.
        /// </summary>
        public bool AdcDet(INFeDet detalhe)
        {
            listaDet.Add(detalhe);
            ListaProdutos.Add(detalhe.Prod as NFeProd);

            return true;
        }

        /// <summary>
        /// Same pairing for payments: MontarNFe's loop casts each entry to NFePag, and a payment of
        /// another type is added to ListaPagamentos as null.
        /// </summary>
        public bool AdcPag(INFePag pag)
        {
            listaPag.Add(pag);
            ListaPagamentos.Add(pag as NFePag);

            return true;
        }


        /// <summary>
        /// Reads the library's last error text from the returned pointer; the pointer is not freed
        /// here.
        /// </summary>
        public string GetUltimoErro()
        {
            IntPtr ptr;
            ptr = DLLGetUltimoErro();

            return Marshal.PtrToStringAuto(ptr);
        }

        /// <summary>
        /// Reads the raw reply of the last operation; GetDadosRetorno parses this text.
        /// </summary>
        public string GetRetorno()
        {
            IntPtr ptr;
            ptr = DLLGetRetorno();

            return Marshal.PtrToStringAuto(ptr);
        }

        /// <summary>
        /// The token argument is NumeroToken followed directly by CodigoToken with no separator, so
        /// "1" and "ABC" give "1ABC"; Enviar calls this after every send.
        /// </summary>
        public string GetURL()
        {
            IntPtr ptr;
            ptr = DLLGetUrl(NumeroToken + CodigoToken);

            return Marshal.PtrToStringAuto(ptr);
        }

        #endregion

        #region CAMPOS PRIVADOS

        /// <summary>
        /// Set only at the very end of a successful MontarNFe; ImprimirDANFE() reads it to decide
        /// whether to build first.
        /// </summary>
        private bool gerouNFe = false;
        /// <summary>
        /// Items in the order AdcDet received them; MontarNFe sends them in that order and casts
        /// each to NFeDet.
        /// </summary>
        private List<INFeDet> listaDet = new List<INFeDet>();
        /// <summary>
        /// Payments in AdcPag order; MontarNFe casts each to NFePag.
        /// </summary>
        private List<INFePag> listaPag = new List<INFePag>();

        #endregion

        /// <summary>
        /// Every section object is created here, so MontarNFe can read Emit, Ide, Transp, Cobr,
        /// InfAdic and Exporta without null checks as long as no caller replaces a settable one
        /// with null.
        /// </summary>
        public NFe()
        {
            Emit = new NFeEmit();
            Ide = new NFeIde();
            Total = new NFeTotal();
            Retorno = new NFeRetorno();
            Dest = new Classes.NFe.NFeDest();
            // The public lists are List<NFePag> and List<NFeProd> behind IList, so adding an entry
            // of another type through IList.Add throws ArgumentException, while the null that an
            // as-cast in AdcDet or AdcPag yields is accepted.
            ListaPagamentos = new List<NFePag>();
            ListaProdutos = new List<NFeProd>();
            Transp = new NFeTransp();
            Cobr = new NFeCobr();
            InfAdic = new NFeInfAdic();
            Exporta = new NFeExporta();
            
            // Both start as empty text rather than null.
            URLNFCE = "";
            Licenca = "";
            Biblioteca = TipoBibliotecaEnum.libCapicom;
        }
        /// <summary>
        /// Inicializa a biblioteca 32bits para emissão de NFe
        /// </summary>
        /// <returns>Sucesso ao inicializar a biblioteca</returns>
        public bool Inicializar()
        {
            // Initializes the library with certificate, UF, Ide.tpAmb as environment, the CSC
            // token pair and the Biblioteca name. It runs again at the start of every build and of
            // several service calls, so changes to these properties take effect on the next call.
            bool sucesso;
            
            sucesso = DLLInicializar(Certificado, UFWebServices, "CHAVE_BIBLIOTECA_PLACEHOLDER", Ide.tpAmb, NumeroToken, CodigoToken, Biblioteca.ToString());
            // The password is sent as a separate parameter after initialization and only when set;
            // its reply does not affect the returned flag.
            if(!string.IsNullOrEmpty(CertificadoSenha))
                DLLInformarParametro("SenhaCertificado", CertificadoSenha);

            return sucesso;
        }

        /// <summary>
        /// Pushes the invoice into the library in this order: identification, issuer, recipient,
        /// carrier, volumes, trailers, each item with its taxes, billing, totals, payments,
        /// additional information, references and export. On the first call that returns false,
        /// Retorno gets Status -1 and a message naming the step plus the library's last error, and
        /// false is returned. Exceptions raised here, such as from parsing CFOP, are not caught and
        /// reach the caller.
        /// </summary>
        private bool MontarNFe()
        {
            bool sucesso;

            // Cleared first, so a build that fails part way never leaves a true from an earlier
            // build.
            gerouNFe = false;
            // Initializing again at the start of each build hands the library the current
            // certificate, UF and environment settings.
            sucesso = Inicializar();
            if (!sucesso)
            {
                Retorno.Status = -1;
                Retorno.Mensagem = string.Format("Ocorreu um erro ao inicializar a biblioteca SSNFe.\n{0}", GetUltimoErro());
                return false;
            }

            // NFref is sent as empty text here; references are added near the end through
            // DLLNFRefProd and DLLNFRefNFe. cMunFG is converted to text for this call.
            sucesso = DLLIdentificador(Ide.cUF, Ide.cNF, Ide.indPag, Ide.modelo, Ide.serie, Ide.nNF, Ide.tpNF, Ide.idDest,
                Ide.tpImp, Ide.tpEmis, Ide.cDV, Ide.tpAmb, Ide.finNFe, Ide.indFinal, Ide.indPres, Ide.procEmi, Ide.natOp,
                Ide.dhEmi, Ide.dhSaiEnt, Ide.cMunFG.ToString(), "", Ide.verProc, Ide.dhCont, Ide.xJust);

            if (!sucesso)
            {
                Retorno.Status = -1;
                Retorno.Mensagem = string.Format("Ocorreu um erro na identificação da NF-e\n{0}", GetUltimoErro());
                return false;
            }


            // The issuer's municipality code is sent as text, while the recipient call below takes
            // cMun, CEP and cPais as integers.
            sucesso = DLLEmitente(Emit.CNPJCPF, Emit.xNome, Emit.xFant, Emit.End.xLgr, Emit.End.nro, Emit.End.xCpl,
                Emit.End.xBairro, Emit.End.cMun.ToString(), Emit.End.xMun, Emit.End.UF, Emit.End.CEP, Emit.End.cPais, Emit.End.xPais,
                Emit.End.fone, Emit.IE, Emit.IEST, Emit.IM, Emit.CNAE, Emit.CRT);           

            if (!sucesso)
            {
                Retorno.Status = -1;
                Retorno.Mensagem = string.Format("Ocorreu um erro no emitente da NF-e.\n{0}", GetUltimoErro());
                return false;
            }

            // With ConsumidorFinal set, no recipient call is made at all.
            if (!ConsumidorFinal)
            {
                int cep = 0;
                // The hyphen of "12345-678" is dropped; a CEP that is still not an integer is sent
                // as 0.
                int.TryParse(Dest.End.CEP?.Replace("-", ""), out cep);

                // CEP travels as the parsed integer, so leading zeros are lost: "01234-567"
                // becomes 1234567.
                sucesso = DLLDestinatario(Dest.CNPJCPF, Dest.idEstrangeiro, Dest.xNome, Dest.End.xLgr, Dest.End.nro, Dest.End.xCpl, Dest.End.xBairro,
                    Dest.End.xMun, Dest.End.UF, Dest.End.xPais, Dest.End.fone, Dest.indIEDest, Dest.IE, Dest.ISUF, Dest.IM, Dest.Email, 
                    Dest.End.cMun, cep, Dest.End.cPais);

                if (!sucesso)
                {
                    Retorno.Status = -1;
                    Retorno.Mensagem = string.Format("Ocorreu um erro no destinatário da NF-e.\n{0}", GetUltimoErro());
                    return false;
                }
            }

            // The carrier call is made on every build, even when Transporta holds no data;
            // modFrete is passed as the indFrete integer.
            sucesso = DLLTransp(Transp.Transporta.CNPJCPF, Transp.Transporta.xNome, Transp.Transporta.IE, Transp.Transporta.xLgr,
                Transp.Transporta.xMun, Transp.Transporta.UF, Transp.modFrete);

            if (!sucesso)
            {
                Retorno.Status = -1;
                Retorno.Mensagem = string.Format("Ocorreu um erro na identificação do frete.\n{0}", GetUltimoErro());
                return false;
            }

            // Volumes and trailers are optional: a null or empty array sends nothing, and each
            // entry otherwise gets its own call in array order.
            if (Transp.vol != null && Transp.vol.Length > 0)
            {
                foreach (INFeVolume vol in Transp.vol)
                {
                    // qVol is cast to int before the call, so any fractional part is dropped.
                    sucesso = DLLVol((int) vol.qVol,vol.esp, vol.marca, vol.nVol, vol.pesoL, vol.pesoB);

                    if (!sucesso)
                    {
                        Retorno.Status = -1;
                        Retorno.Mensagem = string.Format("Ocorreu um erro na tag vol.\n{0}", GetUltimoErro());
                        return false;
                    }
                }
            }

           

            if (Transp.reboque != null && Transp.reboque.Length > 0)
            {
                foreach (INFeVeiculo veiculo in Transp.reboque)
                {
                    sucesso = DLLReboque(veiculo.placa, veiculo.UF, veiculo.RNTC);

                    if (!sucesso)
                    {
                        Retorno.Status = -1;
                        Retorno.Mensagem = string.Format("Ocorreu um erro na tag reboque.\n{0}", GetUltimoErro());
                        return false;
                    }
                }
            }

            // Tracks whether the test-environment description has been applied; it stays false
            // when tpAmb is not 2.
            bool primeiraItera = false;
            // Each item's product call is followed by its ICMS and ICMSUFDest calls and, when
            // their CSTs are set, PIS and COFINS, so every tax call comes right after its product.
            foreach (NFeDet det in listaDet)
            {
                //PULA PRODUTO CANCELADO
                if (det.Prod.Cancelado)
                    continue;

                // With tpAmb 2, only the first item that is not cancelled has its xProd
                // overwritten with the fixed test text, and the change stays on the caller's
                // product object after the build.
                if (!primeiraItera && Ide.tpAmb == 2)
                {
                    det.Prod.xProd = "NOTA FISCAL EMITIDA EM AMBIENTE DE HOMOLOGAÇÃO - SEM VALOR FISCAL";
                    primeiraItera = true;
                }

                INFeProd prod = det.Prod;
                // A null CFOP becomes empty text before the parse below.
                if (string.IsNullOrEmpty(prod.CFOP))
                    prod.CFOP = "";

                // CFOP is parsed after removing dots, so "5.102" is sent as 5102; empty or
                // non-numeric text makes int.Parse throw out of MontarNFe. vOutro and vOutros are
                // summed into the vOutros argument, qTemp is sent with a dot as decimal separator,
                // and NVE, DI, detExport, detEspecifico, xPed, nItemPed and nFCI are sent as empty
                // text.
                sucesso = DLLProduto(prod.cProd, prod.cEAN, prod.xProd, prod.NCM, "", prod.EXTIPI, prod.uCom, 
                    prod.cEANTrib, prod.uTrib, "", "", "","","",
                    "", int.Parse(prod.CFOP.Replace(".", "")), prod.indTot, prod.nItem, prod.qCom, 
                    prod.vUnCom, prod.vProd, prod.qTrib, prod.vUnTrib, prod.vFrete, prod.vSeg, prod.vDesc, prod.vOutro + prod.vOutros,
                    prod.cProdANP, prod.UFcons, prod.CODIF, prod.qTemp.ToString().Replace(",", "."), prod.CEST);
                
                if (!sucesso)
                {
                    Retorno.Status = -1;
                    Retorno.Mensagem = string.Format("Ocorreu um erro no detalhe da NF-e.\n{0}", GetUltimoErro());
                    return false;
                }

                // ICMS is tied to its product by nItem; orig goes as its ToString text and
                // det.vTotTrib as the last argument, totalTrib.
                INFeICMS icms = det.Imp.ICMS;
                sucesso = DLLICMS(icms.orig.ToString(), icms.CST, icms.UFST, det.Prod.nItem, icms.modBC, icms.modBCST,
                    icms.motDesICMS, icms.pRedBC, icms.vBC, icms.pICMS, icms.vICMS, icms.pMVAST, icms.pRedBCST, icms.vBCST, 
                    icms.pICMSST, icms.vICMSST, icms.vBCSTRet, icms.vBCSTDest, icms.vICMSSTDest, icms.vICMSSTRet, icms.pBCOp, icms.pCredSN, 
                    icms.vCredICMSSN, icms.vICMSDeson, icms.iCMSOp, icms.pDif, icms.vICMSDif, det.vTotTrib);

                if (!sucesso)
                {
                    Retorno.Status = -1;
                    Retorno.Mensagem = string.Format("Ocorreu um erro no imposto da NF-e.\n{0}", GetUltimoErro());
                    return false;
                }
                // Sent for every item, unlike PIS and COFINS, and the call carries no item number.
                INFeICMSUFDest icmsUFDest = det.Imp.ICMSUFDest;
                sucesso = DLLICMSUFDest(icmsUFDest.vBCUFDest, icmsUFDest.pFCPUFDest, icmsUFDest.pICMSUFDest, icmsUFDest.pICMSInter,
                    icmsUFDest.pICMSInterPart, icmsUFDest.vFCPUFDest, icmsUFDest.vICMSUFDest, icmsUFDest.vICMSUFRemet);
                
                if (!sucesso)
                {
                    Retorno.Status = -1;
                    Retorno.Mensagem = string.Format("Ocorreu um erro no imposto UF dest da NF-e.\n{0}", GetUltimoErro());
                    return false;
                }

                INFePIS pis = det.Imp.PIS;

                // PIS is sent only when its CST is set; an item with an empty CST gets no PIS
                // call, and COFINS below follows the same rule.
                if (!string.IsNullOrEmpty(pis.CST))
                {
                    sucesso = DLLPIS(det.Prod.nItem, pis.CST, pis.vBC, pis.pPIS, pis.vPIS, pis.qBCProd, pis.vAliqProd);
                    if (!sucesso)
                    {
                        Retorno.Status = -1;
                        Retorno.Mensagem = string.Format("Ocorreu um erro no PIS da NF-e.\n{0}", GetUltimoErro());
                        return false;
                    }
                }

                INFeCOFINS cofins = det.Imp.COFINS;

                if (!string.IsNullOrEmpty(cofins.CST))
                {
                    sucesso = DLLCOFINS(det.Prod.nItem, cofins.CST, cofins.vBC, cofins.pCOFINS, cofins.vCOFINS, cofins.qBCProd,
                        cofins.vAliqProd, cofins.vBCProd);
                    if (!sucesso)
                    {
                        Retorno.Status = -1;
                        Retorno.Mensagem = string.Format("Ocorreu um erro no COFINS da NF-e.\n{0}", GetUltimoErro());
                        return false;
                    }
                }
            }

            //so informa a cobranca quando tiver uma duplicata
            if (Cobr.Dup.Length > 0)
            {
                // The fatura is sent once, before any of its duplicates.
                sucesso = DLLFatura(Cobr.Fat.nFat, Cobr.Fat.vOrig, Cobr.Fat.vDesc, Cobr.Fat.vLiq);

                if (!sucesso)
                {
                    Retorno.Status = -1;
                    Retorno.Mensagem = string.Format("Ocorreu um erro na identificação da fatura.\n{0}", GetUltimoErro());
                    return false;
                }

                foreach (INFeDup dup in Cobr.Dup)
                {
                    // dVenc is formatted with ToShortDateString, so its text follows the current
                    // culture's short date pattern.
                    sucesso = DLLDuplicata(dup.nDup, dup.dVenc.ToShortDateString(), dup.vDup);

                    if (!sucesso)
                    {
                        Retorno.Status = -1;
                        Retorno.Mensagem = string.Format("Ocorreu um erro na identificação da duplicata.\n{0}", GetUltimoErro());
                        return false;
                    }
                }
            }

            // Totals come from Total.ICMS as the caller set them; LimparDados resets them to a new
            // NFeTotal.
            INFeTotalICMS total = Total.ICMS;
            sucesso = DLLTotal(total.vBC, total.vICMS, total.vBCST, total.vST, total.vProd, total.vFrete, 
                total.vSeg, total.vDesc, total.vII, total.vIPI, total.vPIS, total.vCOFINS, total.vOutro, 
                total.vNF, total.vTotTrib, total.vICMSDeson, total.vFCPUFDest, total.vICMSUFDest, total.vICMSUFRemet);

            if (!sucesso)
            {
                Retorno.Status = -1;
                Retorno.Mensagem = string.Format("Ocorreu um erro no total da NF-e.\n{0}", GetUltimoErro());
                return false;
            }

            // Each payment sends tPag as its ToString text and vPag; the CNPJ_Cart, Band_Cart and
            // Aut_Cart arguments are always empty text.
            foreach (NFePag pag in listaPag)
            {
                sucesso = DLLPagamento(pag.tPag.ToString(), "", "", "", pag.vPag);

                if (!sucesso)
                {
                    Retorno.Status = -1;
                    Retorno.Mensagem = string.Format("Ocorreu um erro nos pagamentos da NF-e.\n{0}", GetUltimoErro());
                    return false;
                }
            }

            //INFOAD
            if (!string.IsNullOrEmpty(InfAdic.infAdFisco) || !string.IsNullOrEmpty(InfAdic.infCpl))
            {
                // Sent when at least one of the two texts is non-empty; the other may be null or
                // empty.
                sucesso = DLLInfoAdic(InfAdic.infAdFisco, InfAdic.infCpl);

                if (!sucesso)
                {
                    Retorno.Status = -1;
                    Retorno.Mensagem = string.Format("Ocorreu um erro na tag infAdic.\n{0}", GetUltimoErro());
                    return false;
                }
            }

            // One call per producer reference, in list order; an empty list sends none.
            foreach (INFRefProdutor nfProdutor in Ide.NFref.NFRefProdutor)
            {
                sucesso = DLLNFRefProd(nfProdutor.AAMM, nfProdutor.CNPJCPF, nfProdutor.IE, nfProdutor.modelo, nfProdutor.cUF,
                    nfProdutor.serie, nfProdutor.nNF);

                if (!sucesso)
                {
                    Retorno.Status = -1;
                    Retorno.Mensagem = string.Format("Ocorreu um erro na tag refProdutor\n{0}", GetUltimoErro());
                    return false;
                }
            }

            // A single referenced NF-e key, sent only when set.
            if (!string.IsNullOrEmpty(Ide.NFref.NFeRef))
            {
                sucesso = DLLNFRefNFe(Ide.NFref.NFeRef);
                
                if (!sucesso)
                {
                    Retorno.Status = -1;
                    Retorno.Mensagem = string.Format("Ocorreu um erro na tag refNFe\n{0}", GetUltimoErro());
                    return false;
                }
            }

     
            // The export group is sent on every build, whatever Exporta holds.
            sucesso = DLLExporta(Exporta.UFembarq, Exporta.xLocEmbarq, Exporta.xLocDespacho);
            if (!sucesso)
            {
                Retorno.Status = -1;
                Retorno.Mensagem = string.Format("Ocorreu um erro na tag exporta.\n{0}", GetUltimoErro());
                return false;
            }


            // This flag is cleared when a build starts and set only after every step has succeeded.
            // ImprimirDANFE() relies on it to skip rebuilding, and LimparDados resets it.
            gerouNFe = true;
            return true;
        }

        public bool ImprimirDANFE()
        {
            // The invoice is built first when it has not been; a failed build prints nothing. The
            // export answers with a text, so the overload that reads it does the printing.
            if (!gerouNFe && !MontarNFe())
                return false;

            return ImprimirDANFE(true);
        }

        /// <summary>
        /// Envia um evento para inutilizar uma faixa de numeração de NFe.
        /// </summary>
        /// <param name="cnpj">Cnpj do emitente.</param>
        /// <param name="ano">Ano de inutilização.</param>
        /// <param name="serie">Número de serie.</param>
        /// <param name="modelo">Modelo da nfe.</param>
        /// <param name="numeroInicial">Nùmero inicial da faixa.</param>
        /// <param name="numeroFinal">Número final da faixa.</param>
        /// <param name="justificativa">Justificativa da inutilização (15 a 255 caracteres).</param>
        /// <returns>Retorno informando o sucesso da operação.</returns>
        public NFeRetornoEvento InutilizarNumeracao(string cnpj, string ano, string serie, string modelo, string numeroInicial, string numeroFinal, string justificativa)
        {
            // cStat -1 marks each failure produced here, whether from initialization, an empty or
            // short reply, an error reply or an exception.
            NFeRetornoEvento retorno = new NFeRetornoEvento();
            try
            {
                bool sucesso;

                sucesso = Inicializar();
                if (!sucesso)
                {
                    retorno.cStat = -1;
                    retorno.xMotivo = string.Format("Ocorreu um erro ao inicializar a biblioteca Cybevia.NFe.\n{0}", GetUltimoErro());
                    return retorno;
                }

                // The reply starts with "OK" or "ER" and separates its fields with '|'.
                IntPtr ptrRetorno = DLLInutilizarNumeracao(cnpj, ano, serie, modelo, numeroInicial, numeroFinal, justificativa);
                string xRetorno = Marshal.PtrToStringAuto(ptrRetorno);

                if (string.IsNullOrEmpty(xRetorno))
                {
                    retorno.cStat = -1;
                    retorno.xMotivo = "Retorno incorreto da biblioteca.";
                    return retorno;
                }
                // Split keeps empty fields, so "OK||x||" still yields five entries.
                string[] spRetornoBiblioteca = xRetorno.Split('|');

                // A reply without any '|' is rejected here, before any index beyond 0 is read.
                if (spRetornoBiblioteca.Length < 2)
                {
                    retorno.cStat = -1;
                    retorno.xMotivo = "Tamanho do retorno da biblioteca incorreto.";
                    return retorno;
                }

                var status = spRetornoBiblioteca[0];
                var statusEvento = "";
                var motivoEvento = "";
                var protocoloEvento = "";
                var XML = "";

                // An "OK" response must carry five fields: status, event status, reason, protocol
                // and XML. int.Parse throws on a non-numeric event status, which ends as cStat -1
                // with the exception message.
                if (status == "OK" && spRetornoBiblioteca.Length > 4)
                {
                    statusEvento = spRetornoBiblioteca[1];
                    motivoEvento = spRetornoBiblioteca[2];
                    protocoloEvento = spRetornoBiblioteca[3];
                    XML = spRetornoBiblioteca[4];
                    retorno.cStat = int.Parse(statusEvento);
                    retorno.xMotivo = motivoEvento;
                    retorno.XML = XML;
                    retorno.nProt = protocoloEvento;
                }
                else
                {
                    retorno.cStat = -1;
                    // An "ER" reply carries the library's message in its second field; any other
                    // status, or "OK" with too few fields, gets a fixed message.
                    if (status == "ER")
                        retorno.xMotivo = spRetornoBiblioteca[1];
                    else
                        retorno.xMotivo = "A biblioteca não retornou um valor válido.";
                }

                return retorno;
            }
            catch (Exception ex)
            {
                retorno.cStat = -1;
                retorno.xMotivo = ex.Message;
                return retorno;
            }
        }
        /// <summary>
        /// Initializes, sends the cancellation and maps the reply into an NFeRetornoEvento;
        /// failures before a reply can be read give cStat -1.
        /// </summary>
        public NFeRetornoEvento CancelarNFe(string chNFe, string CNPJ, string dhEvento, string xJust, string Protocolo, string xmlNFe)
        {
            NFeRetornoEvento retorno = new NFeRetornoEvento();
            try
            {
                bool sucesso;

                sucesso = Inicializar();
                if (!sucesso)
                {
                    retorno.cStat = -1;
                    retorno.xMotivo = string.Format("Ocorreu um erro ao inicializar a biblioteca SSNFe.\n{0}", GetUltimoErro());
                    return retorno;
                }

                IntPtr ptrRetorno = DLLCancelarNFe(chNFe, CNPJ, dhEvento, xJust, Protocolo, xmlNFe);
                string xRetorno = Marshal.PtrToStringAuto(ptrRetorno);

                if (string.IsNullOrEmpty(xRetorno))
                {
                    retorno.cStat = -1;
                    retorno.xMotivo = "Retorno incorreto da biblioteca.";
                    return retorno;
                }
                string[] spRetornoBiblioteca = xRetorno.Split('|');

                if (spRetornoBiblioteca.Length < 2)
                {
                    retorno.cStat = -1;
                    retorno.xMotivo = "Tamanho do retorno da biblioteca incorreto.";
                    return retorno;
                }

                var status = spRetornoBiblioteca[0];
                var statusRetorno = "";
                var motivoRetorno = "";
                var statusEvento = "";
                var motivoEvento = "";
                var protocoloEvento = "";
                var XML = "";

                // An "OK" response carries seven fields: status, batch status and reason, event
                // status and reason, protocol and XML.
                if (status == "OK" && spRetornoBiblioteca.Length > 6)
                {
                    statusRetorno = spRetornoBiblioteca[1];
                    motivoRetorno = spRetornoBiblioteca[2];
                    statusEvento = spRetornoBiblioteca[3];
                    motivoEvento = spRetornoBiblioteca[4];
                    protocoloEvento = spRetornoBiblioteca[5];
                    XML = spRetornoBiblioteca[6];

                    // With batch status "128" the event's own status, reason, protocol and XML are
                    // reported; any other batch status is reported with the batch reason and the
                    // protocol, and XML stays unset. An empty status becomes cStat 0, and a
                    // non-numeric one throws into the catch.
                    if (statusRetorno == "128")
                    {
                        retorno.cStat = !string.IsNullOrEmpty(statusEvento) ? int.Parse(statusEvento) : 0;
                        retorno.xMotivo = motivoEvento;
                        retorno.nProt = protocoloEvento;
                        retorno.XML = XML;
                    }
                    else
                    {
                        retorno.cStat = !string.IsNullOrEmpty(statusRetorno) ? int.Parse(statusRetorno) : 0;
                        retorno.xMotivo = motivoRetorno;
                        retorno.nProt = protocoloEvento;
                    }     
                }
                else
                {
                    retorno.cStat = -1;
                    if (status == "ER")
                        retorno.xMotivo = spRetornoBiblioteca[1];
                    else
                        retorno.xMotivo = "A biblioteca não retornou um valor válido.";
                }

                return retorno;
            }
            catch (Exception ex)
            {
                retorno.cStat = -1;
                retorno.xMotivo = ex.Message;
                return retorno;
            }
        }

        /// <summary>
        /// Same flow as CancelarNFe, but it calls DLLInicializar directly, so the SenhaCertificado
        /// parameter that Inicializar sets is not sent from here.
        /// </summary>
        public NFeRetornoEvento EventoNFe(string chNFe, string CNPJ, DateTime dhEvento, string xJust, string protocolo, TipoEventoEnum tpEvento, string cOrgao)
        {
            NFeRetornoEvento retorno = new NFeRetornoEvento();
            try
            {
                bool sucesso = DLLInicializar(Certificado, UFWebServices, "CHAVE_BIBLIOTECA_PLACEHOLDER", Ide.tpAmb, NumeroToken, CodigoToken, Biblioteca.ToString());

                if (!sucesso)
                {
                    retorno.cStat = -1;
                    retorno.xMotivo = string.Format("Ocorreu um erro ao inicializar a biblioteca SSNFe.\n{0}", GetUltimoErro());
                    return retorno;
                }
                // Dots, hyphens and slashes are removed from CNPJ, leaving only digits for a
                // masked CNPJ; a null CNPJ throws and ends as cStat -1. dhEvento goes through
                // DateTime.ToString, so its text follows the current culture, and tpEvento is sent
                // as its enum member name.
                IntPtr ptrRetorno = DLLEventoNFe(chNFe, CNPJ.Replace(".","").Replace("-","").Replace("/",""), dhEvento.ToString(), xJust, protocolo, tpEvento.ToString(), cOrgao);
                string xRetorno = Marshal.PtrToStringAuto(ptrRetorno);

                if (string.IsNullOrEmpty(xRetorno))
                {
                    retorno.cStat = -1;
                    retorno.xMotivo = "Retorno incorreto da biblioteca.";
                    return retorno;
                }
                string[] spRetornoBiblioteca = xRetorno.Split('|');

                if (spRetornoBiblioteca.Length < 2)
                {
                    retorno.cStat = -1;
                    retorno.xMotivo = "Tamanho do retorno da biblioteca incorreto.";
                    return retorno;
                }

                var status = spRetornoBiblioteca[0];
                var statusRetorno = "";
                var motivoRetorno = "";
                var statusEvento = "";
                var motivoEvento = "";
                var XML = "";

                // An "OK" reply needs six fields here; this layout has no protocol field, so nProt
                // is never set.
                if (status == "OK" && spRetornoBiblioteca.Length > 5)
                {
                    statusRetorno = spRetornoBiblioteca[1];
                    motivoRetorno = spRetornoBiblioteca[2];
                    statusEvento = spRetornoBiblioteca[3];
                    motivoEvento = spRetornoBiblioteca[4];
                    XML = spRetornoBiblioteca[5];

                    // On batch status "128" the event's status, reason and XML are used; otherwise
                    // the batch status and reason, with XML unset.
                    if (statusRetorno == "128")
                    {
                        retorno.cStat = !string.IsNullOrEmpty(statusEvento) ? int.Parse(statusEvento) : 0;
                        retorno.xMotivo = motivoEvento;
                        retorno.XML = XML;
                    }
                    else
                    {
                        retorno.cStat = !string.IsNullOrEmpty(statusRetorno) ? int.Parse(statusRetorno) : 0;
                        retorno.xMotivo = motivoRetorno;
                    }
                }
                else
                {
                    retorno.cStat = -1;
                    if (status == "ER")
                        retorno.xMotivo = spRetornoBiblioteca[1];
                    else
                        retorno.xMotivo = "A biblioteca não retornou um valor válido.";
                }

                return retorno;
            }
            catch (Exception ex)
            {
                retorno.cStat = -1;
                retorno.xMotivo = ex.Message;
                return retorno;
            }
        }

        /// <summary>
        /// Same flow and six-field reply layout as EventoNFe; seqEvento and dhEvento are passed as
        /// the caller's text, unchanged, and no SenhaCertificado parameter is sent.
        /// </summary>
        public NFeRetornoEvento CartaCorrecao(string xmlNFe, string chNFe, string CNPJ, string seqEvento, string dhEvento, string Correcao)
        {
            NFeRetornoEvento retorno = new NFeRetornoEvento();
            try
            {
                bool sucesso = DLLInicializar(Certificado, UFWebServices, "CHAVE_BIBLIOTECA_PLACEHOLDER", Ide.tpAmb, NumeroToken, CodigoToken, Biblioteca.ToString());

                if (!sucesso)
                {
                    retorno.cStat = -1;
                    retorno.xMotivo = string.Format("Ocorreu um erro ao inicializar a biblioteca SSNFe.\n{0}", GetUltimoErro());
                    return retorno;
                }

                IntPtr ptrRetorno = DLLCartaCorrecao(xmlNFe, chNFe, CNPJ, seqEvento, dhEvento, Correcao);
                string xRetorno = Marshal.PtrToStringAuto(ptrRetorno);

                if (string.IsNullOrEmpty(xRetorno))
                {
                    retorno.cStat = -1;
                    retorno.xMotivo = "Retorno incorreto da biblioteca.";
                    return retorno;
                }
                string[] spRetornoBiblioteca = xRetorno.Split('|');

                if (spRetornoBiblioteca.Length < 2)
                {
                    retorno.cStat = -1;
                    retorno.xMotivo = "Tamanho do retorno da biblioteca incorreto.";
                    return retorno;
                }

                var status = spRetornoBiblioteca[0];
                var statusRetorno = "";
                var motivoRetorno = "";
                var statusEvento = "";
                var motivoEvento = "";
                var XML = "";

                if (status == "OK" && spRetornoBiblioteca.Length > 5)
                {
                    statusRetorno = spRetornoBiblioteca[1];
                    motivoRetorno = spRetornoBiblioteca[2];
                    statusEvento = spRetornoBiblioteca[3];
                    motivoEvento = spRetornoBiblioteca[4];
                    XML = spRetornoBiblioteca[5];

                    if (statusRetorno == "128")
                    {
                        retorno.cStat = !string.IsNullOrEmpty(statusEvento) ? int.Parse(statusEvento) : 0;
                        retorno.xMotivo = motivoEvento;
                        retorno.XML = XML;
                    }
                    else
                    {
                        retorno.cStat = !string.IsNullOrEmpty(statusRetorno) ? int.Parse(statusRetorno) : 0;
                        retorno.xMotivo = motivoRetorno;
                    }
                }
                else
                {
                    retorno.cStat = -1;
                    if (status == "ER")
                        retorno.xMotivo = spRetornoBiblioteca[1];
                    else
                        retorno.xMotivo = "A biblioteca não retornou um valor válido.";
                }

                return retorno;
            }
            catch (Exception ex)
            {
                retorno.cStat = -1;
                retorno.xMotivo = ex.Message;
                return retorno;
            }
        }

        /// <summary>
        /// Unlike the event methods, the reply has no leading "OK" or "ER": its first field is read
        /// directly as the numeric status.
        /// </summary>
        public NFeRetornoEvento ConsultarXMLNFe(string xmlNFe)
        {
            try
            {
                bool sucesso = DLLInicializar(Certificado, UFWebServices, "CHAVE_BIBLIOTECA_PLACEHOLDER", Ide.tpAmb, NumeroToken, CodigoToken, Biblioteca.ToString());

                if (!sucesso)
                {
                    return new NFeRetornoEvento() { cStat = -1, xMotivo = string.Format("Ocorreu um erro ao inicializar a biblioteca SSNFe.\n{0}", GetUltimoErro()) };
                }

                IntPtr ptrRetorno = DLLConsultarXMLNFe(xmlNFe);
                string xRetorno = Marshal.PtrToStringAuto(ptrRetorno);

                if (string.IsNullOrEmpty(xRetorno))
                {
                    return new NFeRetornoEvento() { cStat = -1, xMotivo = string.Format("Retorno incorreto da biblioteca.") };
                    
                }
                // Expected layout is status|nProt|dhRecibo|protocol XML. A reply with fewer than
                // four fields makes the indexing throw and a non-numeric status makes int.Parse
                // throw; both end in the catch as cStat -1.
                string[] spRetornoBiblioteca = xRetorno.Split('|');

                var status = spRetornoBiblioteca[0];
                var nProt = spRetornoBiblioteca[1];
                var dhRecibo = spRetornoBiblioteca[2];
                var xmlProtocolo = spRetornoBiblioteca[3];

                return new NFeRetornoEvento()
                    {
                        cStat = int.Parse(status),
                        nProt = nProt,
                        dhRecibo = dhRecibo,
                        XML = xmlProtocolo
                    };
            }
            catch (Exception ex)
            {
                return new NFeRetornoEvento() {cStat = -1, xMotivo = ex.Message};
            }
        }

        /// <summary>
        /// Queries by access key and returns status, protocol and receipt date-time; xMotivo is
        /// left unset on success.
        /// </summary>
        public NFeRetornoEvento ConsultarNF(string chaveNF)
        {
            NFeRetornoEvento retorno = new NFeRetornoEvento();
            try
            {
                bool sucesso = DLLInicializar(Certificado, UFWebServices, "CHAVE_BIBLIOTECA_PLACEHOLDER", Ide.tpAmb, NumeroToken, CodigoToken, Biblioteca.ToString());

                if (!sucesso)
                {
                    retorno.cStat = -1;
                    retorno.xMotivo = string.Format("Ocorreu um erro ao inicializar a biblioteca SSNFe.\n{0}", GetUltimoErro());
                    return retorno;
                }

                IntPtr ptrRetorno = DLLConsultarNF(chaveNF);
                string xRetorno = Marshal.PtrToStringAuto(ptrRetorno);

                if (string.IsNullOrEmpty(xRetorno))
                {
                    retorno.cStat = -1;
                    retorno.xMotivo = "Retorno incorreto da biblioteca.";
                    return retorno;
                }
                // Expected layout is status|nProt|dhRecibo; fewer than three fields or a
                // non-numeric status end in the catch as cStat -1.
                string[] spRetornoBiblioteca = xRetorno.Split('|');

                var status = spRetornoBiblioteca[0];
                var nProt = spRetornoBiblioteca[1];
                var dhRecibo = spRetornoBiblioteca[2];

                retorno.cStat = int.Parse(status);
                retorno.nProt = nProt;
                retorno.dhRecibo = dhRecibo;

                return retorno;
            }
            catch (Exception ex)
            {
                return new NFeRetornoEvento(){cStat = -1, xMotivo = ex.Message};
            }
        }

        /// <summary>
        /// Signed XML and error text share the string return: a failed initialization returns a
        /// fixed message and an exception returns its message, so callers can only tell them apart
        /// by content.
        /// </summary>
        public string AssinarXML(string xmlNFe)
        {
            try
            {
                bool sucesso = DLLInicializar(Certificado, UFWebServices, "CHAVE_BIBLIOTECA_PLACEHOLDER", Ide.tpAmb, NumeroToken, CodigoToken, Biblioteca.ToString());
                if (!sucesso)
                {
                    return "Erro ao inicializar biblioteca.";
                }

                IntPtr ptrRetorno = DLLAssinarXML(xmlNFe);

                return Marshal.PtrToStringAuto(ptrRetorno);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        public NFeRetornoEvento StatusServico()
        {
            NFeRetornoEvento retorno = new NFeRetornoEvento();
            try
            {
                // This call passes a different third argument to DLLInicializar from the other
                // methods.
                bool sucesso = DLLInicializar(Certificado, UFWebServices, "CHAVE_STATUS_SERVICO_PLACEHOLDER", Ide.tpAmb, NumeroToken, CodigoToken, Biblioteca.ToString());

                if (!sucesso)
                {
                    retorno.cStat = -1;
                    retorno.xMotivo = string.Format("Ocorreu um erro ao inicializar a biblioteca SSNFe.\n{0}", GetUltimoErro());
                    return retorno;
                }

                IntPtr ptrRetorno = DLLStatusServico();
                string xRetorno = Marshal.PtrToStringAuto(ptrRetorno);

                if (string.IsNullOrEmpty(xRetorno))
                {
                    retorno.cStat = -1;
                    retorno.xMotivo = "Retorno incorreto da biblioteca.";
                    return retorno;
                }

                // The reply needs at least three fields, otherwise the indexing throws and the
                // catch returns cStat -1; only the status and message are copied into the result.
                string[] spRetornoBiblioteca = xRetorno.Split('|');

                var status = spRetornoBiblioteca[0];
                var mensagem = spRetornoBiblioteca[1];
                var ultimoNSU = spRetornoBiblioteca[2];
                retorno.cStat = int.Parse(status);
                retorno.xMotivo = mensagem;

                return retorno;
            }
            catch (Exception ex)
            {
                return new NFeRetornoEvento() { cStat = -1, xMotivo = ex.Message };
            }
        }

        /// <summary>
        /// Copies message, receipt, receipt time, access key and complement from the parsed reply
        /// into Retorno and sets Status to -1 whatever the reply's status; Gerar calls it after a
        /// successful DLLGerar.
        /// </summary>
        private void GerarDadosRetorno()
        {
            DadosRetorno dadosRetorno = GetDadosRetorno();

            Retorno.Status      = -1;
            Retorno.Mensagem    = dadosRetorno.Mensagem;
            Retorno.Recibo      = dadosRetorno.Recibo;
            Retorno.DataHoraRecibo = dadosRetorno.ReciboDataHora;
            Retorno.ChaveAcesso = dadosRetorno.ChaveAcesso;
            Retorno.Complemento = dadosRetorno.MsgComplementar;

        }
        public bool Gerar()
        {
            // A failure in MontarNFe or in DLLGerar returns false with its message in Retorno.
            if (MontarNFe())
            {
                // DLLGerar runs only after a successful build, because it works on the data
                // MontarNFe pushed.
                if (!DLLGerar())
                {
                    Retorno.Status = -1;
                    Retorno.Mensagem = string.Format("Ocorreu um erro ao gerar a NF-e.\n{0}", GetUltimoErro());
                    return false;
                }
            }
            else return false;

            // Retorno is filled from the library reply first, then XmlNfe from the library's XML.
            GerarDadosRetorno();
            ParseXML();
            return true;
        }

        private void ParseXML()
        {
            IntPtr ptrXML = DLLGetXML();
            XmlNfe = Marshal.PtrToStringAuto(ptrXML);
            
        }

        /// <summary>
        /// Builds, captures the XML, sends batch number 1 and fills Retorno from the library's
        /// reply. Returns false on a failed build, a failed send or an exception; a reply that
        /// parses to null still returns true, with Status -1 and a fixed message.
        /// </summary>
        public bool Enviar()
        {
            try
            {
                if (!MontarNFe())
                    return false;

                // XmlNfe is read before the send, so it holds the XML as built whatever the send
                // then does.
                ParseXML();

                // The batch number is always 1.
                bool sucesso = DLLEnviar(1);

                DadosRetorno dadosRetorno = GetDadosRetorno();
                // URLNFCE is refreshed on both the success and the failure path.
                URLNFCE = GetURL();

                if (!sucesso)
                {
                    Retorno.Status = -1;
                    Retorno.Mensagem = GetUltimoErro();

                    // On a failed send, the access key and receipt are still copied when the reply
                    // could be parsed.
                    if (dadosRetorno != null)
                    {
                        Retorno.ChaveAcesso = dadosRetorno.ChaveAcesso;
                        Retorno.Recibo = dadosRetorno.Recibo;
                    }

                    return false;
                }

                if (dadosRetorno != null)
                {
                    int status = -1;
                    // int.TryParse writes 0 when it fails, so a non-numeric or empty status ends
                    // as Status 0, not -1.
                    int.TryParse(dadosRetorno.Status, out status);

                    Retorno.Status = status;
                    Retorno.Mensagem = dadosRetorno.Mensagem;
                    Retorno.Recibo = dadosRetorno.Recibo;
                    Retorno.DataHoraRecibo = dadosRetorno.ReciboDataHora;
                    Retorno.ChaveAcesso = dadosRetorno.ChaveAcesso;
                    Retorno.Complemento = dadosRetorno.MsgComplementar;
                }
                else
                {
                    Retorno.Status = -1;
                    Retorno.Mensagem = "ERRO AO OBTER RETORNO";
                    Retorno.Complemento = "RETORNO DA BIBLIOTECA ESTÁ VAZIO";
                }

                return true;
            }
            catch (Exception ex)
            {
                Retorno.Status = -1;
                Retorno.Mensagem = string.Format("Erro ao emitir NFe\n{0}", ex.Message);

                // GetLastWin32Error returns the code saved by the most recent call declared with
                // SetLastError = true, which every import here uses.
                Retorno.Mensagem += string.Format("\nÚltimo erro do S.O: " + Marshal.GetLastWin32Error().ToString());
                return false;
            }
        }

        /// <summary>
        /// Recupera os dados do retorno da NF-e
        /// </summary>
        /// <returns>Classe DadosRetorno</returns>
        public DadosRetorno GetDadosRetorno()
        {
            // ParseRetorno turns the raw reply text into fields; Enviar treats a null result as an
            // empty reply.
            return DadosRetorno.ParseRetorno(GetRetorno());
        }

        public string RetornarXML()
        {
            // Reads the XML the library holds now, stores it in XmlNfe and returns it; nothing is
            // built here.
            ParseXML();

            return XmlNfe;
        }

        /// <summary>
        /// Reads one distributed-document record by position; fewer than nine fields returns null,
        /// and any exception is re-thrown to the caller.
        /// </summary>
        public DadosManifestacao RetornarDadosDFe(int posicao)
        {
			try
			{
				// The returned flag is not checked, so a failed initialization shows only through
				// the reply.
				Inicializar();
                
                IntPtr ptrRetorno = DLLRetornarDadosDFe(posicao);
				string xRetorno = Marshal.PtrToStringAuto(ptrRetorno);

				// If xRetorno is null, Split throws and the exception is re-thrown to the caller.
				string[] spRetornoBiblioteca = xRetorno.Split('|');

                var result = new DadosManifestacao();
                // Field order is 0 chNFe, 1 CNPJCPF, 2 xNome, 3 IE, 4 tpNF, 5 NSU, 6 dhEmi, 7 vNF,
                // 8 cSitNFe; any fields past the ninth are ignored.
                if (spRetornoBiblioteca.Length > 8)
                {
                    DateTime dhEmi = DateTime.MinValue;
                    decimal vNF = 0;
                    // Field 6 is parsed as the issue date into dhEmi, and field 7 as the invoice
                    // value. Values that fail to parse are left at DateTime.MinValue and 0.
                    DateTime.TryParse(spRetornoBiblioteca[6],out dhEmi);
                    // Both parses use the current culture, so the reply's date and decimal
                    // separators are read by its rules.
                    decimal.TryParse(spRetornoBiblioteca[7],out vNF);

                    result.chNFe = spRetornoBiblioteca[0];
                   result.CNPJCPF = spRetornoBiblioteca[1];
                    result.xNome = spRetornoBiblioteca[2];
                    result.IE = spRetornoBiblioteca[3];
                    result.tpNF = spRetornoBiblioteca[4];
                    result.NSU = spRetornoBiblioteca[5];
                    result.dhEmi = dhEmi;
                    result.vNF = vNF;
                    result.cSitNFe = spRetornoBiblioteca[8];
                    return result;
                }
                // A reply with fewer than nine fields gives null instead of an empty record.
                return null;
            }
			catch (Exception ex)
			{
				
				throw ex;
			}
		}

		/// <summary>
		/// Downloads an NF-e and, when the reply's XML holds retDownloadNFe/retNFe, takes cStat and
		/// xMotivo from there; every failure returns null rather than a status.
		/// </summary>
		public NFeRetornoEvento DownloadXML(string chaveAcesso, string CNPJ)
        {
            try
            {
                Inicializar();

                IntPtr ptrRetorno = DLLDownloadXML(chaveAcesso, CNPJ);
                string xRetorno = Marshal.PtrToStringAuto(ptrRetorno);

                // A reply of fewer than three fields returns null, and so does a null reply, for
                // which Split throws and the catch returns null.
                string[] spRetornoBiblioteca = xRetorno.Split('|');

                if (spRetornoBiblioteca.Length > 2)
                {
                    // The first three fields give a first status, reason and XML; values from the
                    // XML below may replace them, and a non-numeric status throws and returns
                    // null.
                    NFeRetornoEvento result = new NFeRetornoEvento() { 
                        chNFe = chaveAcesso,
                        cStat = int.Parse(spRetornoBiblioteca[0]),
                        xMotivo = spRetornoBiblioteca[1],
                        XML = spRetornoBiblioteca[2]
                    };

                    if (!string.IsNullOrEmpty(result.XML))
                    {
                        XmlDocument doc = new XmlDocument();
                        // With XmlResolver null, LoadXml does not fetch external DTDs or entities
                        // named in the reply.
                        doc.XmlResolver = null;
                        doc.LoadXml(result.XML);

                        // If the root is not retDownloadNFe, this lookup gives null, the next line
                        // throws and the method returns null.
                        XmlNode retDownloadNFe = doc["retDownloadNFe"];
                        XmlNode retNFe = retDownloadNFe["retNFe"];

                        if (retNFe != null)
                        {
                            XmlNode cStatNode = retNFe["cStat"];
                            if (cStatNode != null)
                                result.cStat = int.Parse(cStatNode.InnerText);

                            XmlNode xMotivoNode = retNFe["xMotivo"];
                            if (xMotivoNode != null)
                                result.xMotivo = xMotivoNode.InnerText;

                            // Only for cStat 140 is XML replaced by the inner XML of procNFe; a
                            // missing procNFe node then throws, and the method returns null.
                            if (result.cStat == 140)
                            {
                                XmlNode procNFeNode = retNFe["procNFe"];
                                result.XML = procNFeNode.InnerXml;
                            }
                        }
                    }

                    return result;
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Runs a distribution query and returns its summary of status, reason, last NSU and record
        /// count; unlike most methods here, failures report cStat 0, not -1.
        /// </summary>
        public NFeRetornoEvento DistribuicaoDFe(string ufAutor, string cnpj, string ultimoNSU, string nsuEspecifico)
        {
            try
            {
                Inicializar();

                // A null ultimoNSU is sent as empty text; nsuEspecifico is passed as given.
                var ptrRetorno = DLLDistribuicaoDFe(ufAutor, cnpj, ultimoNSU ?? "", nsuEspecifico);
                string xRetorno = Marshal.PtrToStringAuto(ptrRetorno);

                string[] spRetornoBiblioteca = xRetorno.Split('|');

                // Fewer than four fields gives cStat 0 with a fixed message; a non-numeric status
                // or count throws and also ends as cStat 0, with the exception text.
                if (spRetornoBiblioteca.Length > 3)
                { 
                    return new NFeRetornoEvento() { 
                        cStat = int.Parse(spRetornoBiblioteca[0]),
                        xMotivo = spRetornoBiblioteca[1],
                        UltimoNSU = spRetornoBiblioteca[2],
                        QuantidadeRegistros = int.Parse(spRetornoBiblioteca[3])};
                }
                return new NFeRetornoEvento() {
                    cStat = 0, 
                    xMotivo = "Retorno inválido"
                };
            }
            catch (Exception ex)
            {
                return new NFeRetornoEvento() {
                    xMotivo = ex.Message,
                    cStat = 0
                };
            }
        }

        /// <summary>
        /// Prints without building or initializing first; the reply text is read but true is
        /// returned whatever it says, so only exceptions report failure.
        /// </summary>
        public bool ImprimirNFeESCPOS(string Modelo, string Porta, int Velocidade, string CodePage)
        {
            try
            {
                // Velocidade is sent as its decimal text, for example 9600 as "9600".
                IntPtr ptrRetorno = DLLImprimirNFCeESCPOS(Modelo,Porta,Velocidade.ToString(),CodePage);
                string xRetorno = Marshal.PtrToStringAnsi(ptrRetorno);

                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Succeeds only when the library answers exactly "OK"; any other text is raised as an
        /// exception carrying that text, and the method does not build first.
        /// </summary>
        public bool SalvarPDF(string Arquivo)
        {
            try
            {
                IntPtr ptrRetorno = DLLSalvarDANFE(Arquivo);
                string xRetorno = Marshal.PtrToStringAnsi(ptrRetorno);

                if (xRetorno != "OK")
                    throw new Exception(xRetorno);

                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same "OK" rule for printing, with imprimirDireto passed as a one-byte value; it does not
        /// build first, which ImprimirDANFE() does when needed.
        /// </summary>
        public bool ImprimirDANFE(bool imprimirDireto)
        {
            try
            {
                IntPtr ptrRetorno = DLLImprimirDANFE(imprimirDireto);
                string xRetorno = Marshal.PtrToStringAnsi(ptrRetorno);

                if (xRetorno != "OK")
                    throw new Exception(xRetorno);

                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Prints by running an external script file from the NFCe folder under the application's
        /// start-up directory, calling SuperNF.Impressao.ImprimirNFCe with this instance; any
        /// failure is shown in a message box and returns false instead of throwing.
        /// </summary>
        public bool ImprimirDaruma()
        {
            try
            {
                // The path is relative to Application.StartupPath, not the current directory.
                string fonte = Path.Combine(Application.StartupPath, @"NFCe\Bematech.script");
                if (!File.Exists(fonte))
                    throw new Exception(string.Format("Script de impressão não encontrado.\nArquivo: {0}", fonte));

                // The script must return a boxed true; null, false or a value that is not a bool
                // (whose cast throws) all end in the message box.
                object retScript = Classes.Script.Exec(fonte, "SuperNF.Impressao", "ImprimirNFCe", new object[] { this });
                if (retScript == null)
                    throw new Exception("Script de impressão não foi executado. - Retorno vazio");

                bool retImpressao = (bool)retScript;
                if (!retImpressao)
                    throw new Exception("Script de impressão não foi executado - Retorno incorreto");

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Erro ao executar função de impressão.\n{0}", ex.Message));
                return false;
            }
        }
    }



}
