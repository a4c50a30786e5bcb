/*
 * Root of an NFS-e document for COM callers: Identificacao, Prestador, Servico and Tomador
 * objects, plus DataEmissao, the boolean flags, TipoAmbiente, Certificado and CodigoMunicipio.
 */
using System;
using System.Runtime.InteropServices;

namespace SuperNF.Interfaces.NFSe
{
    [Guid("1F6EAD4B-D201-404A-8A13-4C10B90229CC")]
    public interface INFSe
    {
        [DispId(1)]
        INFSeIdentificacao Identificacao { get; set; }

        [DispId(2)]
        INFSePrestador Prestador { get; set; }

        [DispId(3)]
        INFSeServico Servico { get; set; }

        [DispId(4)]
        INFSeTomador Tomador { get; set; }

        [DispId(5)]
        DateTime DataEmissao { get; set; }

        [DispId(6)]
        string NaturezaOperacao { get; set; }

        [DispId(7)]
        string RegimeEspecialTributacao { get; set; }

        [DispId(8)]
        bool OptanteSimplesNacional { get; set; }

        [DispId(9)]
        bool IncentivadorCultural { get; set; }

        /// <summary>
        /// Status here is a string, unlike the integer Status on INFSeRetorno.
        /// </summary>
        [DispId(10)]
        string Status { get; set; }

        [DispId(11)]
        string OutrasInformacoes { get; set; }

        [DispId(12)]
        int TipoAmbiente { get; set; }

        [DispId(13)]
        string Certificado { get; set; }

        [DispId(14)]
        int CodigoMunicipio { get; set; }

        /// <summary>
        /// Retorno has no setter, so callers read the result object from the document and cannot
        /// assign one.
        /// </summary>
        [DispId(15)] //Get Only
        INFSeRetorno Retorno { get; }
    }
}
