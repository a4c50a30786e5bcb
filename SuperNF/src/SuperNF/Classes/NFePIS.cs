using System.Runtime.InteropServices;

namespace SuperNF.Classes
{
    /// <summary>
    /// PIS of one item. It is sent only when CST is filled.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class NFePIS : Interfaces.INFePIS
    {
        public string CST { get; set; }
        public double vBC { get; set; }
        public double pPIS { get; set; }
        public double vPIS { get; set; }
        public double qBCProd { get; set; }
        public double vAliqProd { get; set; }
    }
}
