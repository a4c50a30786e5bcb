/*
 * Item record with COD_ITEM, QTD, UNID and VL_ decimals. Unlike IRegistroC370, it has no NUM_ITEM
 * field.
 */
namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    public interface IRegistroC321
    {
        string COD_ITEM { get; set; }
        decimal QTD { get; set; }
        string UNID { get; set; }
        decimal VL_ITEM { get; set; }
        decimal VL_DESC { get; set; }
        decimal VL_BC_ICMS { get; set; }
        decimal VL_ICMS { get; set; }
        decimal VL_PIS { get; set; }
        decimal VL_COFINS { get; set; }
    }
}
