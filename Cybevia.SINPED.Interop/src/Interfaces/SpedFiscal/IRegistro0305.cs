/*
 * Holds COD_CCUS and FUNC strings with an int VIDA_UTIL.
 */
namespace Cybevia.SINPED.Interop.Interfaces.SpedFiscal
{
    public interface IRegistro0305
    {
        string COD_CCUS { get; set; }
        string FUNC { get; set; }
        int VIDA_UTIL { get; set; }
    }
}
