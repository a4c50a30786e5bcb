/*
 * Holds one invoice item's product data as COM-visible auto-properties. Codes are strings,
 * quantities and values are doubles, and there is also an item number, a totals indicator and a
 * cancellation flag. Nothing is computed or validated here.
 */
using System.Runtime.InteropServices;

namespace SuperNF.Classes
{
    /// <summary>
    /// Product of one item. CFOP is text, so "5.102" is accepted; its dots are dropped when sent.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class NFeProd : Interfaces.INFeProd
    {
        public int nItem { get; set; }
        public string cProd { get; set; }
        public string cEAN { get; set; }
        public string xProd { get; set; }
        public string NCM { get; set; }
        public string EXTIPI { get; set; }
        public string CFOP { get; set; }
        public string uCom { get; set; }
        /// <summary>
        /// The quantity, unit price and total are independent. For example, qCom 2 and vUnCom 10.5
        /// give vProd 21 only if the caller also sets vProd to 21.
        /// </summary>
        public double qCom { get; set; }
        public double vUnCom { get; set; }
        public double vProd { get; set; }
        public string cEANTrib { get; set; }
        public string uTrib { get; set; }
        public double qTrib { get; set; }
        public double vUnTrib { get; set; }
        /// <summary>
        /// vOutro and vOutros are separate properties, and setting one does not change the other.
        /// </summary>
        public double vOutro { get; set; }
        public double vFrete { get; set; }
        public double vSeg { get; set; }
        public double vDesc { get; set; }
        public int indTot { get; set; }
        public double vOutros { get; set; }
        public string cProdANP { get; set; }
        public double qTemp { get; set; }
        public string UFcons { get; set; }
        public string CODIF { get; set; }
        /// <summary>
        /// This is the only bool in the class, and it is false until set.
        /// </summary>
        public bool Cancelado { get; set; }
        public string CEST { get; set; }
    }
}
