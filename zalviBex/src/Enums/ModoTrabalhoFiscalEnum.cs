/*
 * Fiscal working mode: NaoConfigurado (0, the default), PAFECF or NFCE, each with a display label.
 */
using System.ComponentModel;
namespace zalviBex.Enums
{
    public enum ModoTrabalhoFiscalEnum
    {
        [Description("N\x00e3o configurado")]
        NaoConfigurado,
        [Description("PAF-ECF")]
        PAFECF,
        [Description("NFC-e")]
        NFCE
    }
}
