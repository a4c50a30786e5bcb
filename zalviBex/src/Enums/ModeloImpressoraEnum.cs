/*
 * Printer models with display labels. Values run from 0 in declaration order, so Nenhum is 0 and
 * Elgin is 18. Inserting a member renumbers every member after it.
 */
using System.ComponentModel;
namespace zalviBex.Enums
{
    public enum ModeloImpressoraEnum
    {
        [Description("Nenhum")]
        Nenhum,
        [Description("Bematech")]
        Bematech,
        [Description("Daruma")]
        Daruma,
        [Description("Sweda")]
        Sweda,
        [Description("Sweda STX")]
        SwedaSTX,
        [Description("Schal\x00adter")]
        Schalter,
        [Description("Mecaf")]
        Mecaf,
        [Description("Yanco")]
        Yanco,
        [Description("Data Regis")]
        DataRegis,
        [Description("Urano")]
        Urano,
        [Description("Cash")]
        Cash,
        [Description("Quattro")]
        Quattro,
        /// <summary>
        /// The label's casing differs from the member name, so text matched against labels and
        /// against names will not agree.
        /// </summary>
        [Description("Fiscnet")]
        FiscNET,
        [Description("Epson")]
        Epson,
        [Description("NCR")]
        NCR,
        [Description("EscECF")]
        EscECF,
        [Description("ECF Virtual")]
        ECFVirtual,
        [Description("Laser A4")]
        LaserA4,
        [Description("Elgin")]
        Elgin
    }
}
