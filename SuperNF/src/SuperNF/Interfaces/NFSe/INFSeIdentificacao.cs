/*
 * Identifies an NFS-e by Numero, Serie and Tipo, all strings, so leading zeros and letters are
 * kept as given.
 */
using System;
using System.Runtime.InteropServices;

namespace SuperNF.Interfaces.NFSe
{
    [Guid("BED6A8EB-6553-4B14-BAE7-5415D4A9C19F")]
    public interface INFSeIdentificacao
    {
        [DispId(1)]
        string Numero { get; set; }

        [DispId(2)]
        string Serie { get; set; }

        [DispId(3)]
        string Tipo { get; set; }
    }
}
