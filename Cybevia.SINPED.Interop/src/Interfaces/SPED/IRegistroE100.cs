/*
 * Record with a DT_INI and DT_FIN pair and a single RegistroE110 child that is settable, and so
 * replaceable, unlike the get-only lists elsewhere.
 */
using System;

namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    public interface IRegistroE100
    {
        DateTime DT_INI { get; set; }
        DateTime DT_FIN { get; set; }
        IRegistroE110 RegistroE110 { get; set; }
    }
}
