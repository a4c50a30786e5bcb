using System.Runtime.InteropServices;

namespace SuperNF.Classes
{
    /// <summary>
    /// The answer to an event, a voiding, a query or a DF-e request, read from the library's
    /// pipe-separated reply. cStat is -1 when the call itself failed.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class NFeRetornoEvento : Interfaces.INFeRetornoEvento
    {
        public int cStat { get; set; }
        public string xMotivo { get; set; }
        public string chNFe { get; set; }
        public string nProt { get; set; }
        public string dhRecibo { get; set; }
        public string XML { get; set; }
        public int QuantidadeRegistros { get; set; }
        public string UltimoNSU { get; set; }
    }
}
