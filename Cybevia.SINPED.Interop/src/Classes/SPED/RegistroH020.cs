/*
 * Carries the ICMS situation code, base and value for one inventory item; SpedFiscal passes the
 * three in this order.
 */
using System;
using Cybevia.SINPED.Interop.Enums;
using Cybevia.SINPED.Interop.Interfaces.SPED;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// IRegistroH020
    /// </summary>
    public class RegistroH020 : IRegistroH020
    {
        #region IRegistroH020 Members

        public String CST_ICMS { get; set; }

        public Decimal BC_ICMS { get; set; }

        public Decimal VL_ICMS { get; set; }

        #endregion
    }
}
