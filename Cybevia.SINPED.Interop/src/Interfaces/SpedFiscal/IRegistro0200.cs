/*
 * Entry of IBloco0.Registros0200 keyed by COD_ITEM, a name also found on several C and H item
 * records, with a TipoItemEnum and a decimal ALIQ_ICMS.
 */
using Cybevia.SINPED.Interop.Enums;

namespace Cybevia.SINPED.Interop.Interfaces.SpedFiscal
{
    public interface IRegistro0200
    {
        string COD_ITEM { get; set; }
        string DESCR_ITEM { get; set; }
        string COD_BARRA { get; set; }
        string UNID_INV { get; set; }
        TipoItemEnum TIPO_ITEM { get; set; }
        string COD_NCM { get; set; }
        string COD_GEN { get; set; }
        decimal ALIQ_ICMS { get; set; }
    }
}
