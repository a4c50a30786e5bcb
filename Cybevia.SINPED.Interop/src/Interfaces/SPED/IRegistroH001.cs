/*
 * Holds IND_MOV and the get-only RegistrosH005 list, which roots the H005, H010 and H020 tree.
 */
using Cybevia.SINPED.Interop.Enums;
using System.Collections.Generic;

namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    public interface IRegistroH001
    {
        IndMovEnum IND_MOV { get; set; }

        IList<IRegistroH005> RegistrosH005 { get; }
    }
}
