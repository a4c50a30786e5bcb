/*
 * Holds only RegistroG001 and has no list or factory members.
 */
namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    public interface IBlocoG
    {
        IRegistroG001 RegistroG001 { get; }
    }
}
