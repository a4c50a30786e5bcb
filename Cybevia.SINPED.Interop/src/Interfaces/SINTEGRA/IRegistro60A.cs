/*
 * Entry keyed by Emissao, NumSerie and the StAliquota string, holding one decimal Valor.
 */
using System;

namespace Cybevia.SINPED.Interop.Interfaces.SINTEGRA
{
    public interface IRegistro60A
    {
        DateTime Emissao { get; set; }

        string NumSerie { get; set; }

        string StAliquota { get; set; }

        decimal Valor { get; set; }
    }
}
