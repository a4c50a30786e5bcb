/*
 * Result of an NFS-e call: an integer Status, with Mensagem, Recibo and DataHoraRecibo as strings.
 */
using System;
using System.Runtime.InteropServices;

namespace SuperNF.Interfaces.NFSe
{
    [Guid("534FB82D-6D18-49B7-9301-FCD303246F8C")]
    public interface INFSeRetorno
    {
        [DispId(1)]
        int Status { get; set; }

        [DispId(2)]
        string Mensagem { get; set; }

        [DispId(3)]
        string Recibo { get; set; }

        [DispId(4)]
        string DataHoraRecibo { get; set; }

        /// <summary>
        /// Complemento has dispatch id 6, not 5, which matches its number on INFeRetorno.
        /// </summary>
        [DispId(6)]
        string Complemento { get; set; }
    }
}
