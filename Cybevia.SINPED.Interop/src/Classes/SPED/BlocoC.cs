/*
 * Builds the C block of the record tree in memory: the constructor gives it one C001 record, empty
 * C100 and C400 lists and single C350 and C370 records, and the Novo methods create each child
 * record and link it under its parent. Every child goes to the most recently added parent of the
 * level above, so callers must add records in document order, for example a C100 and then its C170
 * and C190 lines, before starting the next C100. A child requested with no parent present throws
 * an Exception naming the missing record.
 */
using System;
using System.Collections.Generic;
using Cybevia.SINPED.Interop.Interfaces.SPED;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// Representa o bloco C.
    /// </summary>
    public class BlocoC : IBlocoC
    {
        #region Ctor

        /// <summary>
        /// Starts every member non-null so the Novo methods can read Count and call Add on first
        /// use.
        /// </summary>
        public BlocoC()
        {
            RegistroC001 = new RegistroC001();
            RegistrosC100 = new List<IRegistroC100>();
            RegistrosC400 = new List<IRegistroC400>();
            RegistroC350 = new RegistroC350();
            RegistroC370 = new RegistroC370();
        }

        #endregion

        #region IBlocoC Members

        /// <summary>
        /// Gets or sets Registro C001.
        /// </summary>
        public IRegistroC001 RegistroC001 { get; set; }

        /// <summary>
        /// Gets or sets Registros C100. 
        /// </summary>
        public IList<IRegistroC100> RegistrosC100 { get; set; }

        /// <summary>
        /// Gets or sets Registros C400.
        /// </summary>
        public IList<IRegistroC400> RegistrosC400 { get; set; }

        /// <summary>
        /// Gets or sets Registro C350.
        /// </summary>
        public IRegistroC350 RegistroC350 { get; set; }

        /// <summary>
        /// Gets or sets Regsitro C370.
        /// </summary>
        public IRegistroC370 RegistroC370 { get; set; }

        /// <summary>
        /// Cria uma nova instancia de Registro C100.
        /// </summary>
        /// <returns>Instancia criada de Registro C100..</returns>
        public IRegistroC100 NovoRegistroC100()
        {
            // Appends at the end of RegistrosC100, which makes this record the target of later
            // NovoRegistroC170 and NovoRegistroC190 calls.
            IRegistroC100 reg100 = new RegistroC100();
            RegistrosC100.Add(reg100);
            return reg100;
        }

        /// <summary>
        /// Cria uma nova instancia de Registro C170.
        /// </summary>
        /// <returns>Instancia criada de Registro C170.</returns>
        public IRegistroC170 NovoRegistroC170()
        {
            // Children attach to the last C100 only: after two NovoRegistroC100 calls Count is 2,
            // so index 1, the second C100, receives the C170.
            if (RegistrosC100.Count == 0)
                throw new Exception("Nenhum registro C100 adicionado.");

            var c100 = RegistrosC100[RegistrosC100.Count - 1];

            IRegistroC170 reg170 = new RegistroC170();
            c100.RegistrosC170.Add(reg170);
            return reg170;
        }

        public IRegistroC190 NovoRegistroC190()
        {
            // Reaches the same parent as NovoRegistroC170, but a null entry at the end of the list
            // also raises the Exception here instead of failing on the Add.
            var c100 = RegistrosC100.Count > 0 ? RegistrosC100[RegistrosC100.Count - 1] : null;

            if (c100 == null)
                throw new Exception("Nenhum registro C100 adicionado.");

            IRegistroC190 reg190 = new RegistroC190();
            c100.RegistrosC190.Add(reg190);
            return reg190;
        }

        public IRegistroC400 NovoRegistroC400()
        {
            // Appending makes this C400 the parent used by every later C405, C420, C460, C470 and
            // C490 call.
            IRegistroC400 regC400 = new RegistroC400();
            RegistrosC400.Add(regC400);
            return regC400;
        }

        public IRegistroC405 NovoRegistroC405()
        {
            if (RegistrosC400.Count == 0)
                throw new Exception("Nenhum registro C400 adicionado.");

            var c400 = RegistrosC400[RegistrosC400.Count - 1];

            IRegistroC405 regC405 = new RegistroC405();
            c400.RegistrosC405.Add(regC405);
            return regC405;
        }

        public IRegistroC420 NovoRegistroC420()
        {
            if (RegistrosC400.Count == 0)
                throw new Exception("Nenhum registro C400 adicionado.");

            var c400 = RegistrosC400[RegistrosC400.Count - 1];

            // The C420 goes two levels down, to the last C405 of the last C400, not to any earlier
            // C400 that still has C405 records.
            if (c400.RegistrosC405.Count == 0)
                throw new Exception("Nenhum registro C405 adicionado.");

            var c405 = c400.RegistrosC405[c400.RegistrosC405.Count - 1];

            IRegistroC420 regC420 = new RegistroC420();
            c405.RegistrosC420.Add(regC420);
            return regC420;
        }

        public IRegistroC460 NovoRegistroC460()
        {
            if (RegistrosC400.Count == 0)
                throw new Exception("Nenhum registro C400 adicionado.");

            var c400 = RegistrosC400[RegistrosC400.Count - 1];

            if (c400.RegistrosC405.Count == 0)
                throw new Exception("Nenhum registro C405 adicionado.");

            var c405 = c400.RegistrosC405[c400.RegistrosC405.Count - 1];

            IRegistroC460 regC460 = new RegistroC460();
            c405.RegistrosC460.Add(regC460);
            return regC460;
        }

        public IRegistroC470 NovoRegistroC470()
        {
            if (RegistrosC400.Count == 0)
                throw new Exception("Nenhum registro C400 adicionado.");

            var c400 = RegistrosC400[RegistrosC400.Count - 1];

            if (c400.RegistrosC405.Count == 0)
                throw new Exception("Nenhum registro C405 adicionado.");

            var c405 = c400.RegistrosC405[c400.RegistrosC405.Count - 1];

            // Three levels deep: if the last C405 of the last C400 has no C460 yet, this throws
            // even when earlier C405 records have C460s.
            if (c405.RegistrosC460.Count == 0)
                throw new Exception("Nenhum registro C460 adicionado.");

            var c460 = c405.RegistrosC460[c405.RegistrosC460.Count - 1];

            IRegistroC470 regC470 = new RegistroC470();
            c460.RegistrosC470.Add(regC470);
            return regC470;
        }

        public IRegistroC490 NovoRegistroC490()
        {
            if (RegistrosC400.Count == 0)
                throw new Exception("Nenhum registro C400 adicionado.");

            var c400 = RegistrosC400[RegistrosC400.Count - 1];

            if (c400.RegistrosC405.Count == 0)
                throw new Exception("Nenhum registro C405 adicionado.");

            var c405 = c400.RegistrosC405[c400.RegistrosC405.Count - 1];

            // Shares the C405 lookup of NovoRegistroC420 and NovoRegistroC460, so a C490 added now
            // lands beside them under the same C405.
            IRegistroC490 regC490 = new RegistroC490();
            c405.RegistrosC490.Add(regC490);
            return regC490; 
        }

        #endregion
    }
}
