using Cybevia.SINPED.Interop.Enums;
using Cybevia.SINPED.Interop.Interfaces.SPED;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// Representa o Registro C001.
    /// </summary>
    public class RegistroC001 : IRegistroC001
    {
        #region IRegistroC001 Members

        /// <summary>
        /// Gets or sets IND_MOV.
        /// </summary>
        public IndMovEnum IND_MOV { get; set; }

        #endregion
    }
}
