/*
 * Three string properties, RazaoSocial, CpfCnpj and InscricaoMunicipal, with a single CpfCnpj
 * field rather than two separate ones.
 */
using System;
using System.Runtime.InteropServices;

namespace SuperNF.Interfaces.NFSe
{
    [Guid("E2C10E09-F482-46EA-8AE5-AB9B2BBE5A39")]
    public interface INFSeIntermediario
    {
        [DispId(1)]
        string RazaoSocial { get; set; }

        [DispId(2)]
        string CpfCnpj { get; set; }

        [DispId(3)]
        string InscricaoMunicipal { get; set; }
    }
}
