using Cybevia.SINPED.Interop.Interfaces.SpedFiscal;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// Representa o registro 0460.
    /// </summary>
    public class Registro0460 : IRegistro0460
    {
        #region IRegistro0460 Members

        /// <summary>
        /// Gets or sets COD_OBS.
        /// </summary>
        public string COD_OBS { get; set; }

        /// <summary>
        /// Gets or sets TXT.
        /// </summary>
        public string TXT { get; set; } 
        #endregion
    }
}
