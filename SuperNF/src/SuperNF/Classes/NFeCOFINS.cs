using System.Runtime.InteropServices;

namespace SuperNF.Classes
{
    /// <summary>
    /// COFINS of one item. It is sent only when CST is filled.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class NFeCOFINS : Interfaces.INFeCOFINS
    {
        public string CST { get; set; }
        public double vBC { get; set; }
        public double pCOFINS { get; set; }
        public double vCOFINS { get; set; }
        public double vBCProd { get; set; }
        public double vAliqProd { get; set; }
        public double qBCProd { get; set; }
    }
}
