using System.Runtime.InteropServices;

namespace SuperNF.Classes
{
    /// <summary>
    /// One payment: type code and amount.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class NFePag : Interfaces.INFePag
    {
        public int tPag { get; set; }
        public double vPag { get; set; }
    }
}
