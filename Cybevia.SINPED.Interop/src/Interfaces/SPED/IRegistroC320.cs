/*
 * Record keyed by CST_ICMS, CFOP and ALIQ_ICMS with decimal amounts, shaped like IRegistroC190 but
 * without the ST and IPI fields.
 */
namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    public interface IRegistroC320
    {
        string CST_ICMS { get; set; }
        string CFOP { get; set; }
        decimal ALIQ_ICMS { get; set; }
        decimal VL_OPR { get; set; }
        decimal VL_BC_ICMS { get; set; }
        decimal VL_ICMS { get; set; }
        decimal VL_RED_BC { get; set; }
        string COD_OBS { get; set; }
    }
}
