/*
 * PIS values for one item, with CST, a rate group and a per-quantity group.
 */
using System.Runtime.InteropServices;

namespace SuperNF.Interfaces
{
    [Guid("781A3C4A-1668-4EB3-9777-6B9528FA4878")]
    public interface INFePIS
    {
        //
        //  Código de Situação Tributária do PIS
        //
        [DispId(1)]
        string CST { get; set; }

        /// <summary>
        /// Same shape as INFeCOFINS, but qBCProd and vAliqProd have different DispIds here.
        /// </summary>
        [DispId(2)]
        double vBC { get; set; }

        [DispId(3)]
        double pPIS { get; set; }

        [DispId(4)]
        double vPIS { get; set; }

        //Grupo por quantidade
        [DispId(5)]
        double qBCProd { get; set; }

        [DispId(6)]
        double vAliqProd { get; set; }

    }
}
