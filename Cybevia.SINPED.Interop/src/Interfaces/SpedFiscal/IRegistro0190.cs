/*
 * Entry of IBloco0.Registros0190 pairing a UNID string with its DESCR text.
 */
namespace Cybevia.SINPED.Interop.Interfaces.SpedFiscal
{
    public interface IRegistro0190
    {
        string UNID { get; set; }
        string DESCR { get; set; }
    }
}
