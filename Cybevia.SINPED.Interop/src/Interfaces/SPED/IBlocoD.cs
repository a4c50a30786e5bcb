/*
 * Holds only RegistroD001 and has no list or factory members.
 */
namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    public interface IBlocoD
    {
        IRegistroD001 RegistroD001 { get; }
    }
}
