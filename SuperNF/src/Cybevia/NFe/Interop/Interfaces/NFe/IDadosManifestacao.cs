/*
 * Summary fields of one received invoice, covering key, issuer, type, NSU, issue time, total and
 * status; only dhEmi and vNF are not strings.
 */
using System;

namespace Cybevia.NFe.Interop.Interfaces.NFe
{
    public interface IDadosManifestacao
    {
        string chNFe { get; set; }

        string CNPJCPF { get; set; }

        string xNome { get; set; }

        string IE { get; set; }

        string tpNF { get; set; }

        string NSU { get; set; }

        DateTime dhEmi { get; set; }

        Decimal vNF { get; set; }

        string cSitNFe { get; set; }
    }
}
