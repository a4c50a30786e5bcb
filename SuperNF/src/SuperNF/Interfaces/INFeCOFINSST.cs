/*
 * COFINS substitution values for one item with no CST field, split into rate and per-quantity
 * groups.
 */
using System.Runtime.InteropServices;

namespace SuperNF.Interfaces
{
    [Guid("5DE267F9-1A8A-40B3-93EB-F1B34E527A3C")]
    public interface INFeCOFINSST
    {
        [DispId(1)]
        double vBC { get; set; }

        [DispId(2)]
        double pCOFINS { get; set; }

        [DispId(3)]
        double vCOFINS { get; set; }

        //Grupo por quantidade
        [DispId(4)]
        double vAliqProd { get; set; }

        [DispId(5)]
        double qBCProd { get; set; }
    }
}
