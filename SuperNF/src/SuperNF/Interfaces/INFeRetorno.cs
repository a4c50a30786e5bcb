/*
 * Result of an NF-e request returned to COM callers: an integer Status with a Mensagem, and
 * Recibo, DataHoraRecibo and ChaveAcesso, all held as strings.
 */
using System;
using System.Runtime.InteropServices;

namespace SuperNF.Interfaces
{
    [Guid("991B5D68-C1F8-4864-87D1-8198AFA4FE47")]
    public interface INFeRetorno
    {
        [DispId(1)]
        int Status { get; set; }

        [DispId(2)]
        string Mensagem { get; set; }

        [DispId(3)]
        string Recibo { get; set; }

        [DispId(4)]
        string DataHoraRecibo { get; set; }

        [DispId(5)]
        string ChaveAcesso { get; set; }

        [DispId(6)]
        string Complemento { get; set; }
    }
}
