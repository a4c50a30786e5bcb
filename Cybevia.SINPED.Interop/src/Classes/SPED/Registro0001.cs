using Cybevia.SINPED.Interop.Enums;
using Cybevia.SINPED.Interop.Interfaces.SpedFiscal;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// Representa o registro 0001.
    /// </summary>
    public class Registro0001 : IRegistro0001
    {
        #region IRegistro0001 Members

        /// <summary>
        /// Gets or sets IND_MOV.
        /// </summary>
        public IndMovEnum IND_MOV { get; set; } 
        #endregion
    }
}
