/*
 * Service block of an NFS-e: a read-only Valores object plus string codes, Discriminacao,
 * CodigoMunicipio, CodigoPais and MunicipioIncidencia.
 */
using System;
using System.Runtime.InteropServices;

namespace SuperNF.Interfaces.NFSe
{
    [Guid("9E5E02E5-A036-428C-82DB-3B49CB3A2477")]
    public interface INFSeServico
    {
        /// <summary>
        /// Valores has no setter, so callers fill in the object the service already holds instead
        /// of assigning a new one.
        /// </summary>
        [DispId(1)]
        INFSeValores Valores { get; } //Get Only

        [DispId(2)]
        string ItemListaServico { get; set; }

        [DispId(3)]
        string CodigoTributacaoMunicipio { get; set; }

        [DispId(4)]
        string Discriminacao { get; set; }

        /// <summary>
        /// CodigoMunicipio is a string here but an int on INFSe.
        /// </summary>
        [DispId(5)]
        string CodigoMunicipio { get; set; }

        [DispId(6)]
        string ExigibilidadeISS { get; set; }

        [DispId(7)]
        string CodigoPais { get; set; }

        [DispId(8)]
        string MunicipioIncidencia { get; set; }
    }
}
