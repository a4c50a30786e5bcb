/*
 * Gathers an NF-e's identification fields as COM-visible properties. Codes and flags are ints that
 * start at 0 until set, and dates and free text are strings that start as null. The constructor
 * does only one thing: it gives NFref an object, so callers can fill its members without creating
 * it first.
 */
using System.Runtime.InteropServices;
using SuperNF.Interfaces.NFe;

namespace SuperNF.Classes
{
    /// <summary>
    /// Identification of the invoice. NFref starts as an empty reference, since MontarNFe reads its
    /// producer list without a null check.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class NFeIde : Interfaces.INFeIde
    {
        public int cNF { get; set; }
        public string natOp { get; set; }
        public int indPag { get; set; }
        public int modelo { get; set; }
        public int serie { get; set; }
        public int nNF { get; set; }
        /// <summary>
        /// Dates and times are kept as text and are not parsed or checked here, so whatever format
        /// the caller writes is what is stored.
        /// </summary>
        public string dhEmi { get; set; }
        public string dhSaiEnt { get; set; }
        public int tpNF { get; set; }
        public int tpEmis { get; set; }
        public int tpAmb { get; set; }
        public int cMunFG { get; set; }
        public int cUF { get; set; }
        public int finNFe { get; set; }
        public int tpImp { get; set; }
        public int indFinal { get; set; }
        public int indPres { get; set; }
        public int idDest { get; set; }
        public int cDV { get; set; }
        /// <summary>
        /// The setter is public, so after construction a caller can replace this object or set it
        /// back to null. Only the starting value is guaranteed to be non-null.
        /// </summary>
        public INFRef NFref { get; set; }
        public int procEmi { get; set; }
        public string verProc { get; set; }
        public string dhCont { get; set; }
        public string xJust { get; set; }

        public NFeIde()
        {
            NFref = new NFe.NFRef();
        }
    }
}
