using Cybevia.SINPED.Interop.Interfaces.SpedFiscal;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// Representa o registro 0450.
    /// </summary>
    public class Registro0450 : IRegistro0450
    {
        #region IRegistro0450 Members

        /// <summary>
        /// Gets or sets COD_INF.
        /// </summary>
        public string COD_INF { get; set; }

        /// <summary>
        /// Gets or sets TXT.
        /// </summary>
        public string TXT { get; set; }

        #endregion
    }
}
