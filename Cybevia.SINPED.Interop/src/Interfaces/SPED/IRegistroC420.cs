/*
 * Entry keyed by the COD_TOT_PAR string with an int NR_TOT and a decimal VLR_ACUM_TOT.
 */
namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    public interface IRegistroC420
    {
        string COD_TOT_PAR { get; set; }
        decimal VLR_ACUM_TOT { get; set; }
        int NR_TOT { get; set; }
        string DESCR_NR_TOT { get; set; }
    }
}
