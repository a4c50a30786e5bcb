using Cybevia.SINPED.Interop.Enums;
using Cybevia.SINPED.Interop.Interfaces.SPED;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// Only the movement indicator is written for block D; no child records are sent.
    /// </summary>
    public class RegistroD001 : IRegistroD001
    {
        #region IRegistroD001 Members

        /// <summary>
        /// Indicador do movimento:
        /// 0. Bloco com dados informados
        /// 1. Bloco sem dados informados
        /// </summary>
        public IndMovEnum IND_MOV { get; set; }

        #endregion
    }
}
