/*
 * Pairs a COD_INF code with a free TXT string, both unchecked.
 */
namespace Cybevia.SINPED.Interop.Interfaces.SpedFiscal
{
    public interface IRegistro0450
    {
        string COD_INF { get; set; }
        string TXT { get; set; }
    }
}
