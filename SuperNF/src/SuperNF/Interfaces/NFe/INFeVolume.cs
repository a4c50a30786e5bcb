/*
 * One transport volume: qVol, pesoL and pesoB as doubles, esp, marca and nVol as strings, and a
 * lacres array of INFeLacre.
 */
using System;
using System.Runtime.InteropServices;

namespace SuperNF.Interfaces.NFe
{
    [Guid("0C2EA91B-AA99-473B-BB47-E12B7A06CC44")]
    public interface INFeVolume
    {
        [DispId(1)]
        double qVol { get; set; }

        [DispId(2)]
        string esp { get; set; }

        [DispId(3)]
        string marca { get; set; }

        [DispId(4)]
        string nVol { get; set; }

        [DispId(5)]
        double pesoL { get; set; }

        [DispId(6)]
        double pesoB { get; set; }

        /// <summary>
        /// Nothing in the interface limits the length of lacres.
        /// </summary>
        [DispId(7)]
        INFeLacre[] lacres { get; set; }
    }
}
