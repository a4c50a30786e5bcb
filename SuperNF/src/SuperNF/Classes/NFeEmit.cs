using System.Runtime.InteropServices;

namespace SuperNF.Classes
{
    /// <summary>
    /// Issuer of the invoice. The address object is created here, so it can be filled in place.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class NFeEmit : Interfaces.INFeEmit
    {
        public string CNPJCPF { get; set; }
        public string IE { get; set; }
        public string IEST { get; set; }
        public string xNome { get; set; }
        public string xFant { get; set; }
        public Interfaces.INFeEmitEnd End { get; set; }
        public string IM { get; set; }
        public string CRT { get; set; }
        public string CNAE { get; set; }

        public NFeEmit()
        {
            End = new NFeEmitEnd();
        }
    }
}
