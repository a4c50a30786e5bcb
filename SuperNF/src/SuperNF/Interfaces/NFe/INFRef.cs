/*
 * A referenced document: an NFeRef string and a List of INFRefProdutor entries taken from the
 * imported interop namespace.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Cybevia.NFe.Interop.Interfaces.NFe;

namespace SuperNF.Interfaces.NFe
{
    [Guid("EF21547D-AB60-4CC7-B3DB-5E6565C57C45")]
    public interface INFRef
    {
        [DispId(1)]
        string NFeRef { get; set; }

        /// <summary>
        /// Typed as a generic List, while the other collections in these interfaces are arrays.
        /// </summary>
        [DispId(2)]
        List<INFRefProdutor> NFRefProdutor { get; set; }
    }
}
