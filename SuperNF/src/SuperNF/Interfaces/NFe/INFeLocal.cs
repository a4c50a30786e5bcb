/*
 * A location tied to one CNPJ_CPF string, with the same address fields as INFeDestEnd from xLgr to
 * UF but without CEP, country or phone. cMun is an int.
 */
using System;
using System.Runtime.InteropServices;

namespace SuperNF.Interfaces.NFe
{
    [Guid("A29B50DA-2651-44DB-96E7-2F0C5FA11274")]
    public interface INFeLocal
    {
        [DispId(1)]
        string CNPJ_CPF { get; set; }

        [DispId(2)]
        string xLgr { get; set; }

        [DispId(3)]
        string nro { get; set; }

        [DispId(4)]
        string xCpl { get; set; }

        [DispId(5)]
        string xBairro { get; set; }

        [DispId(6)]
        int cMun { get; set; }

        [DispId(7)]
        string xMun { get; set; }

        [DispId(8)]
        string UF { get; set; }
    }
}
