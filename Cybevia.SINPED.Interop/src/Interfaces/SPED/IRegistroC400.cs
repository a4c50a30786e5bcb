/*
 * Record for one ECF_MOD, ECF_FAB and ECF_CX combination that owns the get-only RegistrosC405
 * list.
 */
using System.Collections.Generic;

namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    public interface IRegistroC400
    {
        IList<IRegistroC405> RegistrosC405 { get; }
        string COD_MOD { get; set; }
        string ECF_MOD { get; set; }
        string ECF_FAB { get; set; }
        string ECF_CX { get; set; }
    }
}
