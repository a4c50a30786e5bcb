/*
 * Document kinds named by their two-letter codes. Each label is the code, a dash and the document
 * name, and CM is 0.
 */
using System.ComponentModel;
namespace zalviBex.Enums
{
    public enum R06DocumentoEnum
    {
        /// <summary>
        /// In places the labels use non-breaking spaces (\x00a0), where a text renderer will not
        /// break a line.
        /// </summary>
        [Description("CM\x00a0-\x00a0Cupom Fiscal")]
        CM,
        [Description("RV\x00a0-\x00a0Rela\x00e7\x00e3o\x00a0de\x00a0venda")]
        RV,
        [Description("CC\x00a0-\x00a0Cupom de Cr\x00e9dito")]
        CC,
        [Description("CN\x00a0-\x00a0Cupom\x00a0N\x00e3o-Fiscal")]
        CN,
        [Description("NC\x00a0-\x00a0Nota de Cr\x00e9dito")]
        NC,
        [Description("RG\x00a0-\x00a0Relat\x00f3rio\x00a0Gerencial")]
        RG
    }
}
