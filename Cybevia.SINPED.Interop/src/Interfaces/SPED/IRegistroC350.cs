/*
 * Single-document record with SER, SUB_SER, NUM_DOC and CNPJ_CPF as strings. VL_MERC, VL_DOC and
 * VL_DESC are independent decimals, and none is derived from another here.
 */
using System;

namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    public interface IRegistroC350
    {
        string SER { get; set; }
        string SUB_SER { get; set; }
        string NUM_DOC { get; set; }
        DateTime DT_DOC { get; set; }
        string CNPJ_CPF { get; set; }
        decimal VL_MERC { get; set; }
        decimal VL_DOC { get; set; }
        decimal VL_DESC { get; set; }
        decimal VL_PIS { get; set; }
        decimal VL_COFINS { get; set; }
        string COD_CTA { get; set; }
    }
}
