/*
 * Two library choices, fixed at 0 and 1; INFe.Biblioteca selects between them.
 */
namespace Cybevia.NFe.Interop.Enums
{
    public enum TipoBibliotecaEnum
    {
        libCapicom = 0,
        libCybevia = 1
    }
}
