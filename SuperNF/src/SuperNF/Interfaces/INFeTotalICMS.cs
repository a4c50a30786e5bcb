/*
 * Holds the document-level ICMS totals block as nineteen double properties with dispatch ids 1 to
 * 19 for late binding.
 */
using System;
using System.Runtime.InteropServices;

namespace SuperNF.Interfaces
{
    [Guid("A91FD73B-CEBB-4052-9ED2-7766F962F932")]
    public interface INFeTotalICMS
    {
        [DispId(1)]
        double vBC { get; set; }

        [DispId(2)]
        double vICMS { get; set; }

        [DispId(3)]
        double vBCST { get; set; }

        [DispId(4)]
        double vST { get; set; }

        /// <summary>
        /// All amounts here are doubles, unlike the decimal values in INFeRetTransp, so a total
        /// compared with a sum of item values can differ by binary rounding.
        /// </summary>
        [DispId(5)]
        double vProd { get; set; }

        [DispId(6)]
        double vFrete { get; set; }

        [DispId(7)]
        double vSeg { get; set; }

        [DispId(8)]
        double vDesc { get; set; }

        [DispId(9)]
        double vII { get; set; }

        [DispId(10)]
        double vIPI { get; set; }

        [DispId(11)]
        double vPIS { get; set; }

        [DispId(12)]
        double vCOFINS { get; set; }

        [DispId(13)]
        double vOutro { get; set; }

        [DispId(14)]
        double vNF { get; set; }

        /// <summary>
        /// vTotTrib and the members after it carry ids 15 to 19; clients that call by dispatch id
        /// depend on these numbers staying fixed.
        /// </summary>
        [DispId(15)]
        double vTotTrib { get; set; }

        [DispId(16)]
        double vICMSDeson { get; set; }

        [DispId(17)]
        double vFCPUFDest { get; set; }

        [DispId(18)]
        double vICMSUFDest { get; set; }

        [DispId(19)]
        double vICMSUFRemet { get; set; }
    }
}
