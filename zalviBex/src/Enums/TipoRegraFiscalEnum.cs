/*
 * Tax that a fiscal rule applies to: ICMS (0), PIS or COFINS.
 */
using System.ComponentModel;
namespace zalviBex.Enums
{
    public enum TipoRegraFiscalEnum
    {
        [Description("ICMS")]
        ICMS,
        [Description("PIS")]
        PIS,
        [Description("COFINS")]
        COFINS
    }
}
