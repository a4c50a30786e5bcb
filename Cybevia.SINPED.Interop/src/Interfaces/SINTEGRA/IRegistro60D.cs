/*
 * Entry keyed by Emissao, NumSerie and Codigo with decimal quantity and amounts. StAliquota is a
 * string here, while IRegistro75 types its Aliquota fields as decimal.
 */
using System;

namespace Cybevia.SINPED.Interop.Interfaces.SINTEGRA
{
    public interface IRegistro60D
    {
        DateTime Emissao { get; set; }

        string NumSerie { get; set; }

        string Codigo { get; set; }

        decimal Quantidade { get; set; }

        decimal Valor { get; set; }

        decimal BaseDeCalculo { get; set; }

        string StAliquota { get; set; }

        decimal ValorIcms { get; set; }
    }
}
