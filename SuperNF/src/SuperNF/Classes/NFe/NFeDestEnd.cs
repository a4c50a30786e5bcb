/*
 * Carries the recipient's address. COM clients see it only through INFeDestEnd, because
 * ClassInterfaceType.None means no class interface is generated. cMun and cPais are ints that
 * start at 0, and the text fields start as null.
 */
using SuperNF.Interfaces.NFe;
using System.Runtime.InteropServices;

namespace SuperNF.Classes.NFe
{
    /// <summary>
    /// Recipient's address. CEP is text; MontarNFe sends it as a number.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class NFeDestEnd : INFeDestEnd
    {
        public string xLgr { get; set; }
        public string nro { get; set; }
        public string xCpl { get; set; }
        public string xBairro { get; set; }
        public int cMun { get; set; }
        public string xMun { get; set; }
        public string UF { get; set; }
        public string CEP { get; set; }
        /// <summary>
        /// Here the country code is an int, while in the issuer address it is text.
        /// </summary>
        public int cPais { get; set; }
        public string xPais { get; set; }
        public string fone { get; set; }
    }
}
