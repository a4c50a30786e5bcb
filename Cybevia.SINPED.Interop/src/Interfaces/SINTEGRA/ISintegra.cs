/*
 * Aggregates the SINTEGRA records: records 10 and 11 as single get-only properties, and the rest
 * as get-only lists that callers fill in place.
 */
using System.Collections.Generic;

namespace Cybevia.SINPED.Interop.Interfaces.SINTEGRA
{
    public interface ISintegra
    {
        IRegistro10 Registro10 { get; }

        IRegistro11 Registro11 { get; }

        IList<IRegistro50> Registros50 { get; }

        IList<IRegistro54> Registros54 { get; }

        IList<IRegistro60A> Registros60A { get; }

        IList<IRegistro60D> Registros60D { get; }

        IList<IRegistro60M> Registros60M { get; }

        IList<IRegistro60R> Registros60R { get; }

        IList<IRegistro75> Registros75 { get; }

        /// <summary>
        /// Takes no arguments and returns nothing, so whatever it produces comes from the records
        /// and lists populated beforehand.
        /// </summary>
        void GerarArquivo();
    }
}
