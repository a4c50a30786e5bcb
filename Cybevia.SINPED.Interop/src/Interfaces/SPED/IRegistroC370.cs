/*
 * Item record with NUM_ITEM, exposed by IBlocoC only as the single RegistroC370 and not as a list.
 */
namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    public interface IRegistroC370
    {
        string NUM_ITEM { get; set; }
        string COD_ITEM { get; set; }
        decimal QTD { get; set; }
        string UNID { get; set; }
        decimal VL_ITEM { get; set; }
        decimal VL_DESC { get; set; }
    }
}
