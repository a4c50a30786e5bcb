/*
 * PIS substitution values for one item with no CST field, split into rate and per-quantity groups.
 */
using System.Runtime.InteropServices;

namespace SuperNF.Interfaces
{
    [Guid("41003400-52B7-49CB-B9E1-AA3FB70C6B4B")]
    public interface INFePISST
    {
        [DispId(1)]
        double vBC { get; set; }

        [DispId(2)]
        double pPIS { get; set; }

        [DispId(3)]
        double vPIS { get; set; }

        //Grupo por quantidade
        [DispId(4)]
        double qBCProd { get; set; }

        [DispId(5)]
        double vAliqProd { get; set; }

    }
}
