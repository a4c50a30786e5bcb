/*
 * Item record with COD_ITEM, QTD and UNID, and only VL_ITEM, VL_PIS and VL_COFINS as amounts.
 */
namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    public interface IRegistroC425
    {
        string COD_ITEM { get; set; }
        decimal QTD { get; set; }
        string UNID { get; set; }
        decimal VL_ITEM { get; set; }
        decimal VL_PIS { get; set; }
        decimal VL_COFINS { get; set; }
    }
}
