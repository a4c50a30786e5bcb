/*
 * Three strings, placa, UF and RNTC; INFeTransp uses this type both for veicTransp and for each
 * reboque entry.
 */
using System;
using System.Runtime.InteropServices;

namespace SuperNF.Interfaces.NFe
{
    [Guid("1875E450-7441-4934-AA4D-13A56A1E2AE8")]
    public interface INFeVeiculo
    {
        [DispId(1)]
        string placa { get; set; }

        [DispId(2)]
        string UF { get; set; }

        [DispId(3)]
        string RNTC { get; set; }
    }
}
