using System;
using Cybevia.SINPED.Interop.Interfaces.SpedFiscal;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// Representa o registro 0600.
    /// </summary>
    public class Registro0600 : IRegistro0600
    {
        #region IRegistro0600 Members

        /// <summary>
        /// Gets or sets DT_ALT.
        /// </summary>
        public DateTime DT_ALT { get; set; }

        /// <summary>
        /// Gets or sets COD_CCUS.
        /// </summary>
        public string COD_CCUS { get; set; }

        /// <summary>
        /// Gets or sets CCUS.
        /// </summary>
        public string CCUS { get; set; } 
        #endregion
    }
}
