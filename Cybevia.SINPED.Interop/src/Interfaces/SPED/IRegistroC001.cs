/*
 * Holds only the IndMovEnum IND_MOV flag for block C.
 */
using Cybevia.SINPED.Interop.Enums;

namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    public interface IRegistroC001
    {
        IndMovEnum IND_MOV { get; set; }
    }
}
