/*
 * Customer data for an NFS-e: CpfCnpj, registrations, RazaoSocial, address parts, country,
 * Telefone and Email, all sixteen as strings.
 */
using System;
using System.Runtime.InteropServices;

namespace SuperNF.Interfaces.NFSe
{
    [Guid("719A3DB3-F1E6-4C50-94F1-8AA515D19BA1")]
    public interface INFSeTomador
    {
        [DispId(1)]
        string CpfCnpj { get; set; }

        [DispId(2)]
        string InscricaoMunicipal { get; set; }

        [DispId(3)]
        string InscricaoEstadual { get; set; }

        [DispId(4)]
        string RazaoSocial { get; set; }

        [DispId(5)]
        string Logradouro { get; set; }

        [DispId(6)]
        string Numero { get; set; }

        [DispId(7)]
        string Complemento { get; set; }

        [DispId(8)]
        string Bairro { get; set; }

        [DispId(9)]
        string NomeMunicipio { get; set; }

        /// <summary>
        /// Municipality and country appear both as names and as codes. The codes are strings here,
        /// unlike the int cMun and cPais on INFeDestEnd.
        /// </summary>
        [DispId(10)]
        string CodigoMunicipio { get; set; }

        [DispId(11)]
        string Uf { get; set; }

        /// <summary>
        /// Because CEP is a string, leading zeros and any formatting the caller supplies are kept.
        /// </summary>
        [DispId(12)]
        string CEP { get; set; }

        [DispId(13)]
        string NomePais { get; set; }

        [DispId(14)]
        string CodigoPais { get; set; }

        [DispId(15)]
        string Telefone { get; set; }

        [DispId(16)]
        string Email { get; set; }
    }
}
