using Cybevia.SINPED.Interop.Interfaces;
using Cybevia.SINPED.Interop.Interfaces.SpedFiscal;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// Representa o registro 0190.
    /// </summary>
    public class Registro0190 : IRegistro0190
    {
        #region IRegistro0190 Members

        /// <summary>
        /// Gets or sets UNID.
        /// </summary>
        public string UNID { get; set; }

        /// <summary>
        /// Gets or sets DESCR. 
        /// </summary>
        public string DESCR { get; set; } 
        #endregion
    }
}
