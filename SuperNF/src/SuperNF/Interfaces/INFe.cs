/*
 * Declares the COM contract for building and transmitting one NF-e. Ide, Emit, Total and Retorno
 * are get-only groups, while Dest, Transp, Cobr, InfAdic and Exporta can be replaced wholesale.
 * Items and payments are appended one at a time through AdcDet and AdcPag, each returning a bool.
 * Configuration strings such as token, web-service UF, certificate and licence sit beside the
 * operations. The correction, cancellation, status, query, numbering-voiding, DFe-distribution and
 * generic event operations all return NFeRetornoEvento. The Guid and each DispId fix the COM
 * identity, so renumbering breaks clients that bind by id.
 */
using Cybevia.NFe.Interop.Enums;
using Cybevia.NFe.Interop.Interfaces.NFe;
using System.Runtime.InteropServices;
using System;
using SuperNF.Classes;
using SuperNF.Interfaces.NFe;
using System.Collections;

namespace SuperNF.Interfaces
{
    //***************************************************** NFe *****************************************************//
    [Guid("802BC6DD-8E26-4D27-9008-6570CB831B5F")]
    public interface INFe
    {
        //
        // B  Identificação da NF-e
        //
        [DispId(2)]
        INFeIde Ide { get; }

        //
        // C  Identificação do Emitente da NF-e
        //
        [DispId(1)]
        INFeEmit Emit { get; }

        //
        // E - Identificação do Destinatário da NF-e
        //
        [DispId(14)]
        INFeDest Dest { get; set; }

        //
        // L  Detalhamento de Produtos e Serviços da NF-e
        //
        [DispId(3)]
        bool AdcDet(INFeDet detalhe);

        //
        // W - Totais da NF-e
        //
        [DispId(4)]
        INFeTotal Total { get; }

        //
        // X - Informações do Transporte da NF-e
        //
        [DispId(16)]
        INFeTransp Transp { get; set; }

        //
        // Y Cobrança
        //
        [DispId(17)]
        INFeCobr Cobr { get; set; }

        //
        // Z - Informações Adicionais da NF-e
        //
        [DispId(22)]
        INFeInfAdic InfAdic { get; set; }

        //
        //  AE - Exportação
        //
        [DispId(36)]
        INFeExporta Exporta { get; set; }

        //
        // Grupo para pagamentos do Gerenciador
        //
        [DispId(6)]
        bool AdcPag(INFePag pagamento);

        //
        //  Propriedades adicionais
        //

        IList ListaProdutos { get; }

        /// <summary>
        /// Neither this nor ListaProdutos has a DispId, so unlike every other member their dispatch
        /// ids are not pinned; as non-generic IList their elements reach COM callers untyped.
        /// </summary>
        IList ListaPagamentos { get; }

        //
        //  Retorno da NFe
        //
        [DispId(5)]
        INFeRetorno Retorno { get; }

        //
        //  Geração da NFe 
        //

        [DispId(21)]
        string XmlNfe { get; set; }

        #region Funções do Projeto

        /// <summary>
        /// Returns only a bool, so the call itself tells the caller nothing beyond success or
        /// failure.
        /// </summary>
        [DispId(7)]
        bool Enviar();

        [DispId(20)]
        bool Gerar();

        [DispId(8)]
        string NumeroToken { get; set; }

        [DispId(9)]
        string CodigoToken { get; set; }

        [DispId(10)]
        string UFWebServices { get; set; }

        [DispId(11)]
        string Certificado { get; set; }

        /// <summary>
        /// DispIds here are not in declaration order, and ids 1 through 37 are each used exactly
        /// once, so a new member needs 38.
        /// </summary>
        [DispId(35)]
        string CertificadoSenha { get; set; }

        //
        //  URLNFCE
        //

        [DispId(12)]
        string URLNFCE { get; set; }

        [DispId(13)]
        string Licenca { get; set; }

        [DispId(15)]
        bool ConsumidorFinal { get; set; }

        [DispId(18)]
        bool ImprimirDaruma();

        [DispId(19)]
        decimal TotalTributos { get; set; }

        /// <summary>
        /// Every argument is a string, including the event timestamp and sequence number, so their
        /// formatting is up to the caller.
        /// </summary>
        [DispId(23)]
        NFeRetornoEvento CartaCorrecao(string xmlNFe, string chNFe, string CNPJ, string seqEvento, string dhEvento, string Correcao);

        /// <summary>
        /// Argument order differs from CartaCorrecao: here the NF-e XML comes last rather than
        /// first.
        /// </summary>
        [DispId(24)]
        NFeRetornoEvento CancelarNFe(string chNFe, string CNPJ, string dhEvento, string xJust, string Protocolo, string xmlNFe);

        [DispId(25)]
        NFeRetornoEvento StatusServico();

        [DispId(26)]
        NFeRetornoEvento ConsultarNF(string chaveNF);

        [DispId(27)]
        string AssinarXML(string xmlNFe);

        /// <summary>
        /// Year, series, model and the numbering range all pass as strings, unlike the int serie,
        /// modelo and nNF in INFeIde.
        /// </summary>
        [DispId(28)]
        NFeRetornoEvento InutilizarNumeracao(string cnpj, string ano, string serie, string modelo, string numeroInicial, string numeroFinal, string justificativa);

        [DispId(29)]
        NFeRetornoEvento DistribuicaoDFe(string ufAutor, string cnpj, string ultimoNSU, string nsuEspecifico);

        /// <summary>
        /// Picks one entry by integer position. The returned class lives in the Cybevia interop
        /// assembly, hence the full name.
        /// </summary>
        [DispId(30)]
        Cybevia.NFe.Interop.Classes.NFe.DadosManifestacao RetornarDadosDFe(int posicaoDFe);

        /// <summary>
        /// Unlike CartaCorrecao and CancelarNFe, this takes a DateTime and a TipoEventoEnum rather
        /// than strings.
        /// </summary>
        [DispId(31)]
        NFeRetornoEvento EventoNFe(
            string chNFe,
            string CNPJ,
            DateTime dhEvento,
            string xJust,
            string protocolo,
            TipoEventoEnum tpEvento,
            string cOrgao);

        /// <summary>
        /// The port and code page are strings, while the speed is an int.
        /// </summary>
        [DispId(32)]
        bool ImprimirNFeESCPOS(string modelo, string porta, int velocidade, string codePage);

        [DispId(33)]
        bool SalvarPDF(string Arquivo);

        [DispId(34)]
        bool ImprimirDANFE(bool imprimirDireto);

        /// <summary>
        /// Takes the two values declared in TipoBibliotecaEnum, libCapicom (0) and libCybevia (1).
        /// </summary>
        [DispId(37)]
        TipoBibliotecaEnum Biblioteca { get; set; }

        #endregion Funções do Projeto
    }
}
