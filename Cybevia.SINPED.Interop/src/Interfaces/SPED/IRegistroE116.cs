/*
 * Entry in IRegistroE110.RegistrosE116 with a decimal VL_OR and a DateTime DT_VCTO. It shares
 * IND_PROC, NUM_PROC, PROC and TXT_COMPL with IRegistroE112.
 */
using Cybevia.SINPED.Interop.Enums;
using System;

namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    public interface IRegistroE116
    {
        string COD_OR { get; set; }

        decimal VL_OR { get; set; }

        DateTime DT_VCTO { get; set; }

        string COD_REC { get; set; }

        string NUM_PROC { get; set; }

        OrigemProcessoEnum IND_PROC { get; set; }

        string PROC { get; set; }

        string TXT_COMPL { get; set; }

        /// <summary>
        /// MES_REF is a string, not a DateTime, so its format is not checked.
        /// </summary>
        string MES_REF { get; set; }
    }
}
