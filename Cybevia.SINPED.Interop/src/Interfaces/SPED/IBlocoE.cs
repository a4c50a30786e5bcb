/*
 * Holds the E100 list and factories for E100, E110 and E116. An E110 attaches through
 * IRegistroE100.RegistroE110, and an E116 goes into IRegistroE110.RegistrosE116.
 */
using System.Collections.Generic;

namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    public interface IBlocoE
    {
        IRegistroE001 RegistroE001 { get; }

        IList<IRegistroE100> RegistrosE100 { get; }

        IRegistroE100 NovoRegistroE100();

        IRegistroE110 NovoRegistroE110();

        IRegistroE116 NovoRegistroE116();
    }
}
