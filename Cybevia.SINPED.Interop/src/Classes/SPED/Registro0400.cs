using Cybevia.SINPED.Interop.Interfaces.SpedFiscal;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// Representa o registro 0400.
    /// </summary>
    public class Registro0400 : IRegistro0400
    {
        #region IRegistro0400 Members

        /// <summary>
        /// Gets or sets COD_NAT.
        /// </summary>
        public string COD_NAT { get; set; }

        /// <summary>
        /// Gets or sets DESCR_NAT.
        /// </summary>
        public string DESCR_NAT { get; set; }
        #endregion
    }
}
