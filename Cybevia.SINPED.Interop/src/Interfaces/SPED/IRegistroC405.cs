/*
 * Dated record inside IRegistroC400.RegistrosC405 that owns three child lists for C420, C460 and
 * C490. NUM_COO_FIN is an int, while CRO and CRZ are strings.
 */
using System;
using System.Collections.Generic;

namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    public interface IRegistroC405
    {
        IList<IRegistroC420> RegistrosC420 { get; }
        IList<IRegistroC460> RegistrosC460 { get; }
        IList<IRegistroC490> RegistrosC490 { get; }
        DateTime DT_DOC { get; set; }
        string CRO { get; set; }
        string CRZ { get; set; }
        int NUM_COO_FIN { get; set; }
        decimal GT_FIN { get; set; }
        decimal VL_BRT { get; set; }
    }
}
