/*
 * Record keyed by CST_ICMS, CFOP and ALIQ_ICMS inside IRegistroC405.RegistrosC490, shaped like
 * IRegistroC190 without its ST, IPI and VL_RED_BC fields.
 */
namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    public interface IRegistroC490
    {
        string CST_ICMS { get; set; }
        string CFOP { get; set; }
        decimal ALIQ_ICMS { get; set; }
        decimal VL_OPR { get; set; }
        decimal VL_BC_ICMS { get; set; }
        string COD_OBS { get; set; }
        decimal VL_ICMS { get; set; }
    }
}
