/*
 * COM-visible holder for a referenced-document entry, reachable only through INFRef because no
 * class interface is generated.
 */
using SuperNF.Interfaces.NFe;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Cybevia.NFe.Interop.Interfaces.NFe;

namespace SuperNF.Classes.NFe
{ 
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class NFRef : INFRef
    {
        public string NFeRef { get; set; }

        public List<INFRefProdutor> NFRefProdutor { get; set; }

        public NFRef()
        {
            // Starts empty and non-null so callers can Add directly; the public setter can still
            // replace it.
            NFRefProdutor = new List<INFRefProdutor>();
        }
    }
}
