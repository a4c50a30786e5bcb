/*
 * Record with a DateTime DT_ALT and five strings. NIVEL is text, so ordering by it is textual
 * unless converted.
 */
using System;

namespace Cybevia.SINPED.Interop.Interfaces.SpedFiscal
{
    public interface IRegistro0500
    {
        DateTime DT_ALT { get; set; }
        string COD_NAT_CC { get; set; }
        string IND_CTA { get; set; }
        string NIVEL { get; set; }
        string COD_CTA { get; set; }
        string NOME_CTA { get; set; }
    }
}
