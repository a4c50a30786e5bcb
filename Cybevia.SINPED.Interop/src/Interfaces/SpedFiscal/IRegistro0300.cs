/*
 * Single record with two int fields, IDENT_MERC and NR_PARC, and four strings. The int fields
 * cannot hold leading zeros.
 */
namespace Cybevia.SINPED.Interop.Interfaces.SpedFiscal
{
    public interface IRegistro0300
    {
        string COD_IND_BEM { get; set; }
        int IDENT_MERC { get; set; }
        string DESC_ITEM { get; set; }
        string COD_PRNC { get; set; }
        string COD_CTA { get; set; }
        int NR_PARC { get; set; }
    }
}
