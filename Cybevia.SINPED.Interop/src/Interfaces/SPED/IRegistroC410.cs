/*
 * Holds only two decimal values, VL_PIS and VL_COFINS.
 */
namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    public interface IRegistroC410
    {
        decimal VL_PIS { get; set; }
        decimal VL_COFINS { get; set; }
    }
}
