using System.Collections.Generic;
using Cybevia.SINPED.Interop.Enums;
using Cybevia.SINPED.Interop.Interfaces.SPED;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// Opening record of block H. Its H005 list is read-only and starts empty.
    /// </summary>
    public class RegistroH001 : IRegistroH001
    {
        #region IRegistroH001 Members

        /// <summary>
        /// Indicador do movimento:
        /// 0. Bloco com dados informados
        /// 1. Bloco sem dados informados
        /// </summary>
        public IndMovEnum IND_MOV { get; set; }

        /// <summary>
        /// SpedFiscal reads inventories from here and not from a list on the block.
        /// </summary>
        public IList<IRegistroH005> RegistrosH005 { get;}

        #endregion

        #region Constructors

        /// <summary>
        /// The list is created once here; the property has no setter.
        /// </summary>
        public RegistroH001()
        {
            RegistrosH005 = new List<IRegistroH005>();
        }

        #endregion
    }
}
