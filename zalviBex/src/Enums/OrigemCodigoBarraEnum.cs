/*
 * Sets how a barcode combines ID and reference: both, in either order, or only one of them.
 * IdReferencia is 0, so it is the default.
 */
using System.ComponentModel;
namespace zalviBex.Enums
{
    public enum OrigemCodigoBarraEnum
    {
        [Description("ID + Refer\x00eancia")]
        IdReferencia,
        [Description("Refer\x00eancia + ID")]
        ReferenciaId,
        [Description("Apenas ID")]
        ApenasId,
        [Description("Apenas Refer\x00eancia")]
        ApenasReferencia
    }
}
