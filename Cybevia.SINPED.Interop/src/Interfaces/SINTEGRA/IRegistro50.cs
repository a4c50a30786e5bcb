/*
 * Mixes one DateTime date, string codes and decimal amounts. Modelo, Serie, Numero and Cfop stay
 * strings, so leading zeros survive.
 */
using System;

namespace Cybevia.SINPED.Interop.Interfaces.SINTEGRA
{
    public interface IRegistro50
    {
        string CPFCNPJ { get; set; }

        string Inscricao { get; set; }

        DateTime DataDocumento { get; set; }

        string UF { get; set; }

        string Modelo { get; set; }

        string Serie { get; set; }

        string Numero { get; set; }

        string Cfop { get; set; }

        string EmissorDocumento { get; set; }

        decimal ValorContabil { get; set; }

        decimal BasedeCalculo { get; set; }

        decimal Icms { get; set; }

        decimal Isentas { get; set; }

        decimal Outras { get; set; }

        decimal Aliquota { get; set; }

        /// <summary>
        /// Situacao is free text, and no set of allowed values is enforced here.
        /// </summary>
        string Situacao { get; set; }
    }
}
