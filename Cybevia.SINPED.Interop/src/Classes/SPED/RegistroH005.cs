/*
 * Holds one inventory header, meaning its date, reason and total value, plus a list of item
 * records that starts empty so items can be added at once.
 */
using System;
using System.Collections.Generic;
using Cybevia.SINPED.Interop.Enums;
using Cybevia.SINPED.Interop.Interfaces.SPED;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    public class RegistroH005 : IRegistroH005
    {
        #region IRegistroH005 Members

        public DateTime DT_INV { get; set; }

        public MotInvEnum MOT_INV { get; set; }

        public decimal VL_INV { get; set; }

        /// <summary>
        /// Get-only, so the list object stays fixed while its contents change.
        /// </summary>
        public IList<IRegistroH010> RegistrosH010 { get;}

        #endregion

        #region Constructors

        public RegistroH005()
        {
            RegistrosH010 = new List<IRegistroH010>();
        }

        #endregion
    }
}
