/*
 * Builds the E block: a single E001 plus a list of E100 records, with each E110 and E116 attached
 * beneath the most recently added E100, so an E100 must exist first.
 */
using System;
using System.Collections.Generic;
using Cybevia.SINPED.Interop.Interfaces.SPED;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// Representa o Bloco E.
    /// </summary>
    public class BlocoE : IBlocoE
    {
        public BlocoE()
        {
            RegistroE001 = new RegistroE001();
            RegistrosE100 = new List<IRegistroE100>();
        }

        public IRegistroE001 RegistroE001 { get; }

        public IList<IRegistroE100> RegistrosE100 { get; }

        public IRegistroE100 NovoRegistroE100()
        {
            IRegistroE100 regE100 = new RegistroE100();
            RegistrosE100.Add(regE100);
            return regE100;
        }

        /// <summary>
        /// Assignment, not Add: calling this twice for the same E100 replaces the earlier E110,
        /// which the caller may still hold.
        /// </summary>
        public IRegistroE110 NovoRegistroE110()
        {
            IRegistroE110 regE110 = new RegistroE110();

            if (RegistrosE100.Count == 0)
                throw new Exception("Nenhum registro E100 adicionado.");

            IRegistroE100 regE100 = RegistrosE100[RegistrosE100.Count - 1];

            regE100.RegistroE110 = regE110;

            return regE110;
        }

        /// <summary>
        /// The E116 joins the list of whatever E110 the last E100 currently has, normally the one
        /// set by the latest NovoRegistroE110 call.
        /// </summary>
        public IRegistroE116 NovoRegistroE116()
        {
            IRegistroE116 regE116 = new RegistroE116();

            if (RegistrosE100.Count == 0)
                throw new Exception("Nenhum registro E100 adicionado.");

            IRegistroE100 regE100 = RegistrosE100[RegistrosE100.Count - 1];

            regE100.RegistroE110.RegistrosE116.Add(regE116);

            return regE116;
        }
    }
}
