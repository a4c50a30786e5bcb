/*
 * Mutable auto-property holder implementing INFRefProdutor, with no checks on values.
 */
using Cybevia.NFe.Interop.Interfaces.NFe;

namespace Cybevia.NFe.Interop.Classes.NFe
{
    public class NFRefProdutor : INFRefProdutor
    {
        public string AAMM { get; set; }
        public string CNPJCPF { get; set; }
        /// <summary>
        /// cUF, nNF and serie are ints, so unset values read as 0, not null.
        /// </summary>
        public int cUF { get; set; }
        public string IE { get; set; }
        public string modelo { get; set; }
        public int nNF { get; set; }
        public int serie { get; set; }
    }
}
