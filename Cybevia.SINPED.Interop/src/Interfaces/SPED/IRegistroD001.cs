/*
 * Holds only the IndMovEnum IND_MOV flag for block D.
 */
using Cybevia.SINPED.Interop.Enums;

namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    public interface IRegistroD001
    {
        IndMovEnum IND_MOV { get; set; }
    }
}
