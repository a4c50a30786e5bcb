/*
 * Holds only the IndMovEnum IND_MOV flag for block G.
 */
using Cybevia.SINPED.Interop.Enums;

namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    public interface IRegistroG001
    {
        IndMovEnum IND_MOV { get; set; }
    }
}
