/*
 * Holds an IndMovEnum IND_MOV plus a get-only list of IRegistro1010 entries, which callers add to
 * in place.
 */
using Cybevia.SINPED.Interop.Enums;
using System.Collections.Generic;

namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    public interface IRegistro1001
    {
        IndMovEnum IND_MOV { get; set; }
        IList<IRegistro1010> Registros1010 { get; }
    }
}
