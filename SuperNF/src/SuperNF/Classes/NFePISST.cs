using System.Runtime.InteropServices;

namespace SuperNF.Classes
{
    /// <summary>
    /// PIS withheld by tax substitution for one item.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class NFePISST : Interfaces.INFePISST
    {
        public double vBC { get; set; }
        public double pPIS { get; set; }
        public double vPIS { get; set; }
        public double qBCProd { get; set; }
        public double vAliqProd { get; set; }
    }
}
