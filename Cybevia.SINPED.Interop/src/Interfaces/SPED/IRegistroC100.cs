/*
 * Document record that owns two get-only child lists, RegistrosC170 and RegistrosC190, so children
 * are added in place. Indicators are enum-coded and amounts are decimals.
 */
using Cybevia.SINPED.Interop.Enums;
using System;
using System.Collections.Generic;

namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    public interface IRegistroC100
    {
        IList<IRegistroC190> RegistrosC190 { get; }
        IList<IRegistroC170> RegistrosC170 { get; }
        IndOperEnum IND_OPER { get; set; }
        IndEmitEnum IND_EMIT { get; set; }
        string COD_PART { get; set; }
        string COD_MOD { get; set; }
        CodSitEnum COD_SIT { get; set; }
        string SER { get; set; }
        string NUM_DOC { get; set; }
        string CHV_NFE { get; set; }
        DateTime DT_DOC { get; set; }
        /// <summary>
        /// DT_E_S is a non-nullable DateTime, so an unset value reads as DateTime.MinValue rather
        /// than null.
        /// </summary>
        DateTime DT_E_S { get; set; }
        /// <summary>
        /// VL_DOC is stored as given, and nothing here derives it from the other VL_ fields or from
        /// the child items.
        /// </summary>
        decimal VL_DOC { get; set; }
        IndPgtoEnum IND_PGTO { get; set; }
        decimal VL_DESC { get; set; }
        decimal VL_ABAT_NT { get; set; }
        decimal VL_MERC { get; set; }
        IndFrtEnum IND_FRT { get; set; }
        decimal VL_SEG { get; set; }
        decimal VL_OUT_DA { get; set; }
        decimal VL_BC_ICMS { get; set; }
        decimal VL_ICMS { get; set; }
        decimal VL_BC_ICMS_ST { get; set; }
        decimal VL_ICMS_ST { get; set; }
        decimal VL_IPI { get; set; }
        decimal VL_PIS { get; set; }
        decimal VL_COFINS { get; set; }
        decimal VL_PIS_ST { get; set; }
        decimal VL_COFINS_ST { get; set; }
    }
}
