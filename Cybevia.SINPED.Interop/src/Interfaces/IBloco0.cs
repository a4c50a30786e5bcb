/*
 * Groups the zero-block records. Records that occur once are get-only properties, and repeatable
 * ones are get-only lists whose contents callers change in place.
 */
using Cybevia.SINPED.Interop.Interfaces.SpedFiscal;
using System.Collections.Generic;

namespace Cybevia.SINPED.Interop.Interfaces
{
    public interface IBloco0
    {
        IRegistro0000 Registro0000 { get; }

        IRegistro0001 Registro0001 { get; }
        IRegistro0005 Registro0005 { get; }
        IRegistro0100 Registro0100 { get; }

        IList<IRegistro0150> Registros0150 { get; }

        IList<IRegistro0190> Registros0190 { get; }

        IList<IRegistro0200> Registros0200 { get; }

        IRegistro0300 Registro0300 { get; }
        IRegistro0305 Registro0305 { get; }

        IRegistro0400 Registro0400 { get; }

        IRegistro0450 Registro0450 { get; }

        IRegistro0460 Registro0460 { get; }

        IRegistro0500 Registro0500 { get; }

        IRegistro0600 Registro0600 { get; }

        /// <summary>
        /// Only the three list record types have factories here, and the interface does not say
        /// whether a created record is also appended to its list.
        /// </summary>
        IRegistro0150 NovoRegistro0150();

        IRegistro0190 NovoRegistro0190();

        IRegistro0200 NovoRegistro0200();
    }
}
