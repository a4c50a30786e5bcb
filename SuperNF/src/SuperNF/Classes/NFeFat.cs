using System.Runtime.InteropServices;

namespace SuperNF.Classes
{
    /// <summary>
    /// Invoice of the billing group. Sent only when there is at least one duplicata.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class NFeFat : Interfaces.NFe.INFeFat
    {
        public string nFat { get; set; }
        public double vOrig { get; set; }
        public double vDesc { get; set; }
        public double vLiq { get; set; }
    }
}
