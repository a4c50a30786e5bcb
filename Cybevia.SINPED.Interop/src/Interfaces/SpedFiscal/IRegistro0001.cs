/*
 * Holds only the IndMovEnum IND_MOV flag exposed as IBloco0.Registro0001.
 */
using Cybevia.SINPED.Interop.Enums;

namespace Cybevia.SINPED.Interop.Interfaces.SpedFiscal
{
    public interface IRegistro0001
    {
        IndMovEnum IND_MOV { get; set; }
    }
}
