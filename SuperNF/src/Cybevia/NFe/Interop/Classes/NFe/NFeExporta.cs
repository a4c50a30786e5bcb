/*
 * Three unvalidated string auto-properties implementing INFeExporta; any left unset stay null.
 */
using Cybevia.NFe.Interop.Interfaces.NFe;

namespace Cybevia.NFe.Interop.Classes.NFe
{
    public class NFeExporta : INFeExporta
    {
        public string UFembarq { get; set; }
        public string xLocDespacho { get; set; }
        public string xLocEmbarq { get; set; }
    }
}
