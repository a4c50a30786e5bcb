/*
 * Provider data for an NFS-e: Cnpj, InscricaoMunicipal, RazaoSocial, UF and Endereco, all as
 * strings.
 */
using System;
using System.Runtime.InteropServices;

namespace SuperNF.Interfaces.NFSe
{
    [Guid("AAE1D380-7CE8-4A71-BA3B-4C9347B62566")]
    public interface INFSePrestador
    {
        [DispId(1)]
        string Cnpj { get; set; }

        [DispId(2)]
        string InscricaoMunicipal { get; set; }

        [DispId(3)]
        string RazaoSocial { get; set; }

        [DispId(4)]
        string UF { get; set; }

        [DispId(5)]
        string Endereco { get; set; }

        /// <summary>
        /// Senha and FraseSecreta are carried alongside the identity fields as plain string
        /// properties.
        /// </summary>
        [DispId(6)]
        string Senha { get; set; }

        [DispId(7)]
        string FraseSecreta { get; set; }
    }
}
