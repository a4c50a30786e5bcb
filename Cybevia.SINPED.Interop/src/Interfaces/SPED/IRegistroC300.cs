/*
 * Covers a NUM_DOC_INI to NUM_DOC_FIN range on one DT_DOC. The range bounds are strings, so
 * counting the documents in it needs numeric conversion first.
 */
using System;

namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    public interface IRegistroC300
    {
        string COD_MOD { get; set; }
        string SER { get; set; }
        string SUB { get; set; }
        string NUM_DOC_INI { get; set; }
        string NUM_DOC_FIN { get; set; }
        DateTime DT_DOC { get; set; }
        decimal VL_DOC { get; set; }
        decimal VL_PIS { get; set; }
        decimal VL_COFINS { get; set; }
        string COD_CTA { get; set; }
    }
}
