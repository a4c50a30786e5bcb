/*
 * Item record with a DateTime DataInicial–DataFinal range and strings for Codigo, NCM and Unidade.
 * AliquotaICMS, AliquotaIPI, Reducao and BaseST are decimals, and nothing orders the two dates.
 */
using System;

namespace Cybevia.SINPED.Interop.Interfaces.SINTEGRA
{
    public interface IRegistro75
    {
        decimal AliquotaICMS { get; set; }

        decimal AliquotaIPI { get; set; }

        decimal BaseST { get; set; }

        string Codigo { get; set; }

        DateTime DataInicial { get; set; }

        DateTime DataFinal { get; set; }

        string Descricao { get; set; }

        string NCM { get; set; }

        decimal Reducao { get; set; }

        string Unidade { get; set; }
    }
}
