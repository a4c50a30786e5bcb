using SuperNF.Interfaces.NFe;
using System.Runtime.InteropServices;

namespace SuperNF.Classes.NFe
{
    /// <summary>
    /// Recipient of the invoice. End is read-only and created here, so callers fill it in place.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class NFeDest : INFeDest
    {
        public string CNPJCPF { get; set; }
        public string idEstrangeiro { get; set; }
        public string xNome { get; set; }
        public INFeDestEnd End { get; private set; }
        public string indIEDest { get; set; }
        public string IE { get; set; }
        public string ISUF { get; set; }
        public string IM { get; set; }
        public string Email { get; set; }

        public NFeDest()
        {
            End = new NFeDestEnd();
        }
    }
}
