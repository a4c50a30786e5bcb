using Cybevia.SINPED.Interop.Enums;
using Cybevia.SINPED.Interop.Interfaces.SPED;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// Opening record of block E, written before any E100 assessment period.
    /// </summary>
    public class RegistroE001 : IRegistroE001
    {
        #region IRegistroE001 Members

        /// <summary>
        /// Indicador do movimento:
        /// 0. Bloco com dados informados
        /// 1. Bloco sem dados informados
        /// </summary>
        public IndMovEnum IND_MOV { get; set; }

        #endregion
    }
}
