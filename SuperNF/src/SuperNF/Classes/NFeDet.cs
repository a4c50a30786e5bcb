using System.Runtime.InteropServices;

namespace SuperNF.Classes
{
    /// <summary>
    /// One item of the invoice. Product and taxes are created here, so they can be filled in place.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class NFeDet : Interfaces.INFeDet
    {
        public Interfaces.INFeProd Prod { get; set; }
        public Interfaces.INFeImposto Imp { get; set; }
        public double vTotTrib { get; set; }

        public NFeDet()
        {
            Prod = new NFeProd();
            Imp = new NFeImposto();
        }
    }
}
