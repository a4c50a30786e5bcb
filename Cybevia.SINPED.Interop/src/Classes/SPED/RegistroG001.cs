using Cybevia.SINPED.Interop.Enums;
using Cybevia.SINPED.Interop.Interfaces.SPED;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    public class RegistroG001 : IRegistroG001
    {
        #region IRegistroG001 Members

        /// <summary>
        /// Indicador do movimento:
        /// 0. Bloco com dados informados
        /// 1. Bloco sem dados informados
        /// </summary>
        public IndMovEnum IND_MOV { get; set; }

        #endregion
    }
}
