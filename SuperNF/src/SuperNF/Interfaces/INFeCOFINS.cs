/*
 * COFINS values for one item, split into a rate group (vBC, pCOFINS, vCOFINS) and a per-quantity
 * group under fixed DispIds.
 */
using System.Runtime.InteropServices;

namespace SuperNF.Interfaces
{
    [Guid("FEDD3105-93C9-4E87-9C0B-BC5E857A281D")]
    public interface INFeCOFINS
    {
        //
        //
        //  Código de Situação Tributária ¿ Veja tabela
        //
        [DispId(1)]
        string CST { get; set; }

        /// <summary>
        /// vBCProd exists here but not in INFeCOFINSST, so the two interfaces' DispIds do not line
        /// up.
        /// </summary>
        [DispId(2)]
        double vBC { get; set; }

        [DispId(3)]
        double pCOFINS { get; set; }

        [DispId(4)]
        double vCOFINS { get; set; }

        //Grupo por quantidade
        [DispId(5)]
        double vBCProd { get; set; }

        [DispId(6)]
        double vAliqProd { get; set; }

        [DispId(7)]
        double qBCProd { get; set; }
    }
}
