/*
 * Describes one product line of an NF-e as a property bag for COM callers: codes and text are
 * strings, quantities and money values are doubles, and nItem and indTot are integers. The Guid
 * fixes the interface identity COM clients bind to, and each DispId fixes the dispatch number that
 * late-bound callers use. Renumbering or reordering these ids breaks clients built against the
 * current numbers.
 */
using System;
using System.Runtime.InteropServices;

namespace SuperNF.Interfaces
{
    [Guid("8633A533-6D1B-42F5-A1CA-DA95B620EB0D")]
    public interface INFeProd
    {
        [DispId(1)]
        int nItem { get; set; }

        [DispId(2)]
        string cProd { get; set; }

        [DispId(3)]
        string cEAN { get; set; }

        [DispId(4)]
        string xProd { get; set; }

        [DispId(5)]
        string NCM { get; set; }

        [DispId(6)]
        string EXTIPI { get; set; }

        [DispId(7)]
        string CFOP { get; set; }

        [DispId(8)]
        string uCom { get; set; }

        [DispId(9)]
        double qCom { get; set; }

        [DispId(10)]
        double vUnCom { get; set; }

        [DispId(11)]
        double vProd { get; set; }

        [DispId(12)]
        string cEANTrib { get; set; }

        [DispId(13)]
        string uTrib { get; set; }

        [DispId(14)]
        double qTrib { get; set; }

        [DispId(15)]
        double vUnTrib { get; set; }

        [DispId(16)]
        double vOutro { get; set; }

        [DispId(17)]
        double vFrete { get; set; }

        [DispId(18)]
        double vSeg { get; set; }

        [DispId(19)]
        double vDesc { get; set; }

        [DispId(20)]
        int indTot { get; set; }

        [DispId(21)]
        double vOutros { get; set; }

        [DispId(22)]
        string cProdANP { get; set; }

        [DispId(23)]
        double qTemp { get; set; }

        [DispId(24)]
        string UFcons { get; set; }

        [DispId(25)]
        string CODIF { get; set; }

        /// <summary>
        /// Cancelado is the only boolean member; it is a plain flag on the line, set and read like
        /// the other properties.
        /// </summary>
        [DispId(26)]
        bool Cancelado { get; set; }

        /// <summary>
        /// CEST holds the highest dispatch id, 27, so a new member should take 28 to keep every
        /// existing id stable.
        /// </summary>
        [DispId(27)]
        string CEST { get; set; }
    }
}
