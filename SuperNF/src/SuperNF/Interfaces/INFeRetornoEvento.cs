/*
 * Result of an event or query call: integer cStat, xMotivo, chNFe, nProt, dhRecibo and the raw XML
 * as strings, plus an integer QuantidadeRegistros and UltimoNSU as a string.
 */
using System;
using System.Runtime.InteropServices;

namespace SuperNF.Interfaces
{
    /// <summary>
    /// Declared with no access modifier, so the interface is internal to the assembly.
    /// </summary>
    [Guid("526C081D-3FAB-403A-AB61-B6FD3DC9687E")]
    interface INFeRetornoEvento
    {
        [DispId(1)]
        int cStat { get; set; }

        [DispId(2)]
        string xMotivo { get; set; }

        [DispId(3)]
        string chNFe { get; set; }

        [DispId(4)]
        string nProt { get; set; }

        [DispId(5)]
        string dhRecibo { get; set; }

        [DispId(6)]
        string XML { get; set; }

        [DispId(7)]
        int QuantidadeRegistros { get; set; }

        [DispId(8)]
        string UltimoNSU { get; set; }
    }
}
