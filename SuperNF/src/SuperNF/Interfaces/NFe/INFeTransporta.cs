/*
 * Six string fields used by INFeTransp.Transporta: CNPJCPF, IE, xNome, xLgr, xMun and UF. None of
 * the identifiers is numeric.
 */
using System;
using System.Runtime.InteropServices;

namespace SuperNF.Interfaces.NFe
{
    [Guid("AF4A5061-2E1E-4EC6-A4AE-B675496F843D")]
    public interface INFeTransporta
    {
        [DispId(1)]
        string CNPJCPF { get; set; }

        [DispId(2)]
        string IE { get; set; }

        [DispId(3)]
        string xLgr { get; set; }

        [DispId(4)]
        string xMun { get; set; }

        [DispId(5)]
        string UF { get; set; }

        [DispId(6)]
        string xNome { get; set; }
    }
}
