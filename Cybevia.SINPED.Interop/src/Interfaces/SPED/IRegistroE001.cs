/*
 * Holds only the IndMovEnum IND_MOV flag for block E.
 */
using Cybevia.SINPED.Interop.Enums;

namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    public interface IRegistroE001
    {
        IndMovEnum IND_MOV { get; set; }
    }
}
