/*
 * Item line held in IRegistroC100.RegistrosC170. Every field is a plain settable property, with
 * codes as strings and the ALIQ_, QTD and VL_ values as decimals.
 */
namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    public interface IRegistroC170
    {
        /// <summary>
        /// NUM_ITEM is a string, so ordering by it is textual: "10" sorts before "2" unless
        /// converted.
        /// </summary>
        string NUM_ITEM { get; set; }
        string COD_ITEM { get; set; }
        string DESCR_COMPL { get; set; }
        decimal QTD { get; set; }
        string UNID { get; set; }
        decimal VL_ITEM { get; set; }
        decimal VL_DESC { get; set; }
        /// <summary>
        /// IND_MOV here is a string, unlike the IndMovEnum-typed IND_MOV on the block-level
        /// records, so the two are not interchangeable.
        /// </summary>
        string IND_MOV { get; set; }
        string CST_ICMS { get; set; }
        string CFOP { get; set; }
        string COD_NAT { get; set; }
        decimal VL_BC_ICMS { get; set; }
        decimal ALIQ_ICMS { get; set; }
        decimal VL_ICMS { get; set; }
        decimal VL_BC_ICMS_ST { get; set; }
        decimal ALIQ_ST { get; set; }
        decimal VL_ICMS_ST { get; set; }
        string IND_APUR { get; set; }
        string CST_IPI { get; set; }
        string COD_ENQ { get; set; }
        decimal VL_BC_IPI { get; set; }
        decimal ALIQ_IPI { get; set; }
        decimal VL_IPI { get; set; }
        string CST_PIS { get; set; }
        decimal VL_BC_PIS { get; set; }
        decimal ALIQ_PIS_PERC { get; set; }
        decimal QUANT_BC_PIS { get; set; }
        decimal ALIQ_PIS_R { get; set; }
        decimal VL_PIS { get; set; }
        string CST_COFINS { get; set; }
        decimal VL_BC_COFINS { get; set; }
        decimal ALIQ_COFINS_PERC { get; set; }
        decimal QUANT_BC_COFINS { get; set; }
        decimal ALIQ_COFINS_R { get; set; }
        decimal VL_COFINS { get; set; }
        string COD_CTA { get; set; }
    }
}
