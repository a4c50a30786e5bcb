/*
 * Printer types ECF, EscPos, Spool and Interno, with display labels. ECF is 0 and the default.
 */
using System.ComponentModel;
namespace zalviBex.Enums
{
    public enum TipoImpressoraEnum
    {
        [Description("ECF")]
        ECF,
        [Description("Esc/POS")]
        EscPos,
        [Description("Spool")]
        Spool,
        [Description("Interno")]
        Interno
    }
}
