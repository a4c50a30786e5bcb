/*
 * Item record placed in IRegistroC460.RegistrosC470. QTD and QTD_CANC are separate decimals, and
 * nothing here subtracts one from the other.
 */
namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    public interface IRegistroC470
    {
        string COD_ITEM { get; set; }
        decimal QTD { get; set; }
        decimal QTD_CANC { get; set; }
        string UNID { get; set; }
        decimal VL_ITEM { get; set; }
        string CST_ICMS { get; set; }
        string CFOP { get; set; }
        decimal ALIQ_ICMS { get; set; }
        decimal VL_PIS { get; set; }
        decimal VL_COFINS { get; set; }
    }
}
