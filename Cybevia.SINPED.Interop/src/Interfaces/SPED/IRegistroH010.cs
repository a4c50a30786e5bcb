/*
 * Item entry in IRegistroH005.RegistrosH010 that owns its own RegistrosH020 list.
 */
using Cybevia.SINPED.Interop.Enums;
using System.Collections.Generic;

namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    public interface IRegistroH010
    {
        string COD_ITEM { get; set; }

        string UNID { get; set; }

        decimal QTD { get; set; }

        decimal VL_UNIT { get; set; }

        /// <summary>
        /// VL_ITEM is independent of QTD and VL_UNIT: with QTD 3 and VL_UNIT 2.50, nothing here
        /// sets VL_ITEM to 7.50.
        /// </summary>
        decimal VL_ITEM { get; set; }

        IndPropEnum IND_PROP { get; set; }

        string COD_PART { get; set; }

        string TXT_COMPL { get; set; }

        string COD_CTA { get; set; }

        decimal VL_ITEM_IR { get; set; }

        IList<IRegistroH020> RegistrosH020 { get; }
    }
}
