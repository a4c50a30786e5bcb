/*
 * Exposes only the top-level C records: the C100 and C400 lists and the single C350 and C370.
 * Children are reached through their parents.
 */
using System.Collections.Generic;

namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    public interface IBlocoC
    {
        IRegistroC001 RegistroC001 { get; }
        IList<IRegistroC100> RegistrosC100 { get; }
        IList<IRegistroC400> RegistrosC400 { get; }
        IRegistroC350 RegistroC350 { get; }
        IRegistroC370 RegistroC370 { get; }

        IRegistroC100 NovoRegistroC100();
        /// <summary>
        /// These factories create child records whose only container in these interfaces is a
        /// parent list, for example IRegistroC100.RegistrosC170 or IRegistroC405.RegistrosC460.
        /// </summary>
        IRegistroC170 NovoRegistroC170();
        IRegistroC190 NovoRegistroC190();
        IRegistroC400 NovoRegistroC400();
        IRegistroC405 NovoRegistroC405();
        IRegistroC420 NovoRegistroC420();
        IRegistroC460 NovoRegistroC460();
        IRegistroC470 NovoRegistroC470();
        IRegistroC490 NovoRegistroC490();
    }
}
