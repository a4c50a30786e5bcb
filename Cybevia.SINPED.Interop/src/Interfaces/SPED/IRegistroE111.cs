/*
 * Entry of a COD_AJ_APUR code, the DESCR_COMPL_AJ text and one decimal VL_AJ_APUR.
 */
namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    public interface IRegistroE111
    {
        string COD_AJ_APUR { get; set; }

        string DESCR_COMPL_AJ { get; set; }

        decimal VL_AJ_APUR { get; set; }
    }
}
