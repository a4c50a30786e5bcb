using Cybevia.SINPED.Interop.Interfaces.SpedFiscal;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// Representa o registro 0305.
    /// </summary>
    public class Registro0305 : IRegistro0305
    {
        #region IRegistro0305 Members

        /// <summary>
        /// Gets or sets COD_CCUS.
        /// </summary>
        public string COD_CCUS { get; set; }

        /// <summary>
        /// Gets or sets FUNC.
        /// </summary>
        public string FUNC { get; set; }

        /// <summary>
        /// Gets or sets VIDA_UTIL.
        /// </summary>
        public int VIDA_UTIL { get; set; } 
        #endregion
    }
}
