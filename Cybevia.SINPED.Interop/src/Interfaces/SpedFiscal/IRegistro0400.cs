/*
 * Pairs a COD_NAT code with its DESCR_NAT text; IRegistroC170 also carries a COD_NAT.
 */
namespace Cybevia.SINPED.Interop.Interfaces.SpedFiscal
{
    public interface IRegistro0400
    {
        string COD_NAT { get; set; }
        string DESCR_NAT { get; set; }
    }
}
