/*
 * Pairs a COD_OBS code with TXT; the C190, C320 and C490 records also carry COD_OBS.
 */
namespace Cybevia.SINPED.Interop.Interfaces.SpedFiscal
{
    public interface IRegistro0460
    {
        string COD_OBS { get; set; }
        string TXT { get; set; }
    }
}
