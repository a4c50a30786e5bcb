using System;
using Cybevia.SINPED.Interop.Interfaces.SpedFiscal;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// DT_ALT is a non-nullable DateTime, so an unset value reads as DateTime.MinValue, not null.
    /// NIVEL is stored as a string.
    /// </summary>
    public class Registro0500 : IRegistro0500
    {
        #region IRegistro0500 Members

        /// <summary>
        /// Gets or sets DT_ALT.
        /// </summary>
        public DateTime DT_ALT { get; set; }

        /// <summary>
        /// Gets or sets COD_NAT_CC.
        /// </summary>
        public string COD_NAT_CC { get; set; }

        /// <summary>
        /// Gets or sets IND_CTA.
        /// </summary>
        public string IND_CTA { get; set; }

        /// <summary>
        /// Gets or sets NIVEL.
        /// </summary>
        public string NIVEL { get; set; }

        /// <summary>
        /// Gets or sets COD_CTA.
        /// </summary>
        public string COD_CTA { get; set; }

        /// <summary>
        /// Gets or sets NOME_CTA.
        /// </summary>
        public string NOME_CTA { get; set; } 
        #endregion
    }
}
