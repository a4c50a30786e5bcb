/*
 * Entry for one NumSerie on one Emissao date. CooInicial, CooFinal, CRZ and CRO are strings, so
 * any arithmetic on the CooInicial–CooFinal span needs conversion first, while VendaBruta and
 * ValorGT are decimals.
 */
using System;

namespace Cybevia.SINPED.Interop.Interfaces.SINTEGRA
{
    public interface IRegistro60M
    {
        DateTime Emissao { get; set; }

        string NumSerie { get; set; }

        string NumOrdem { get; set; }

        string ModeloDoc { get; set; }

        string CooInicial { get; set; }

        string CooFinal { get; set; }

        string CRZ { get; set; }

        string CRO { get; set; }

        decimal VendaBruta { get; set; }

        decimal ValorGT { get; set; }
    }
}
