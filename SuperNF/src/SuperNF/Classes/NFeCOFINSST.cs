using System.Runtime.InteropServices;

namespace SuperNF.Classes
{
    /// <summary>
    /// COFINS withheld by tax substitution for one item.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class NFeCOFINSST : Interfaces.INFeCOFINSST
    {
        public double vBC { get; set; }
        public double pCOFINS { get; set; }
        public double vCOFINS { get; set; }
        public double vAliqProd { get; set; }
        public double qBCProd { get; set; }
    }
}
