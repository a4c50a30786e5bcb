/*
 * Holds the issuer's address in COM-visible auto-properties, with no checks or formatting. The
 * municipality code is an int that starts at 0, and every other field is text that starts as null.
 */
using System.Runtime.InteropServices;

namespace SuperNF.Classes
{
    /// <summary>
    /// Issuer's address, as the library receives it.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class NFeEmitEnd : Interfaces.INFeEmitEnd
    {
        public string fone { get; set; }
        public string CEP { get; set; }
        public string xLgr { get; set; }
        public string nro { get; set; }
        public string xCpl { get; set; }
        public string xBairro { get; set; }
        public int cMun { get; set; }
        public string xMun { get; set; }
        public string UF { get; set; }
        /// <summary>
        /// Unlike the recipient address, the country code is text here, so it starts as null rather
        /// than 0.
        /// </summary>
        public string cPais { get; set; }
        public string xPais { get; set; }
    }
}
