/*
 * Dated record with a MOT_INV enum and a decimal VL_INV that owns the RegistrosH010 list. VL_INV
 * is set directly and is not summed from those entries.
 */
using Cybevia.SINPED.Interop.Enums;
using System;
using System.Collections.Generic;

namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    public interface IRegistroH005
    {
        DateTime DT_INV { get; set; }

        MotInvEnum MOT_INV { get; set; }

        decimal VL_INV { get; set; }

        IList<IRegistroH010> RegistrosH010 { get; }
    }
}
