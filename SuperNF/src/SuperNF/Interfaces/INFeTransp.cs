/*
 * Groups transport data: modFrete as an integer, the Transporta, retTransp and veicTransp objects,
 * and arrays for reboque and vol, all typed by the NFe sub-interfaces.
 */
using System;
using System.Runtime.InteropServices;

namespace SuperNF.Interfaces
{
    using NFe;

    [Guid("9402FC3D-AEB3-4A4A-AD02-FEC4CDA249AA")]
    public interface INFeTransp
    {
        [DispId(1)]
        int modFrete { get; set; }

        [DispId(2)]
        INFeTransporta Transporta { get; set; }

        [DispId(3)]
        INFeRetTransp retTransp { get; set; }

        [DispId(4)]
        INFeVeiculo veicTransp { get; set; }

        /// <summary>
        /// reboque reuses INFeVeiculo, so each entry has the same placa, UF and RNTC fields as
        /// veicTransp.
        /// </summary>
        [DispId(5)]
        INFeVeiculo[] reboque { get; set; }

        [DispId(6)]
        INFeVolume[] vol { get; set; }
    }
}
