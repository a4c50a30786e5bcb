using System;
using Cybevia.SINPED.Interop.Enums;
using Cybevia.SINPED.Interop.Interfaces.SPED;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// One assessment period. SpedFiscal writes it and then its single E110 directly after it.
    /// </summary>
    public class RegistroE100 : IRegistroE100
    {
        #region IRegistroE100 Members

        /// <summary>
        /// Data inicial a que se refere a apuração
        /// </summary>
        public DateTime DT_INI { get; set; }

        /// <summary>
        /// Data final a que se refere a apuração
        /// </summary>
        public DateTime DT_FIN { get; set; }

        /// <summary>
        /// Exactly one E110 per period. A null here would throw in GerarBlocoE.
        /// </summary>
        public IRegistroE110 RegistroE110 { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Instância RegistroE100
        /// </summary>
        public RegistroE100()
        {
            // Set by default so every E100 writes an E110, all zeros unless filled in.
            RegistroE110 = new RegistroE110();
        }

        #endregion
    }
}
