using System.Runtime.InteropServices;

namespace SuperNF.Classes
{
    /// <summary>
    /// Totals of the invoice; only the ICMS group, created here.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class NFeTotal : Interfaces.INFeTotal
    {
        public Interfaces.INFeTotalICMS ICMS { get; set; }

        public NFeTotal()
        {
            ICMS = new NFeTotalICMS();
        }
    }
}
