/*
 * Leaf of the H tree: a CST_ICMS string with BC_ICMS and VL_ICMS decimals.
 */
namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    public interface IRegistroH020
    {
        string CST_ICMS { get; set; }

        decimal BC_ICMS { get; set; }

        decimal VL_ICMS { get; set; }
    }
}
