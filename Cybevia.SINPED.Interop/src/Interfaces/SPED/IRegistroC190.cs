/*
 * Record keyed by CST_ICMS, CFOP and ALIQ_ICMS that sits in IRegistroC100.RegistrosC190. Its
 * decimals are set directly, and nothing here derives them from the RegistrosC170 entries.
 */
namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    public interface IRegistroC190
    {
        string CST_ICMS { get; set; }
        string CFOP { get; set; }
        decimal ALIQ_ICMS { get; set; }
        decimal VL_OPR { get; set; }
        decimal VL_BC_ICMS { get; set; }
        decimal VL_ICMS { get; set; }
        decimal VL_BC_ICMS_ST { get; set; }
        decimal VL_ICMS_ST { get; set; }
        decimal VL_RED_BC { get; set; }
        decimal VL_IPI { get; set; }
        string COD_OBS { get; set; }
    }
}
