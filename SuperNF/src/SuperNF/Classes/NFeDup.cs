using System;
using System.Runtime.InteropServices;

namespace SuperNF.Classes
{
    /// <summary>
    /// One instalment of the billing group.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class NFeDup : Interfaces.NFe.INFeDup
    {
        public string nDup { get; set; }
        public DateTime dVenc { get; set; }
        public double vDup { get; set; }
    }
}
