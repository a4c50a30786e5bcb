/*
 * Factories for the H005, H010 and H020 chain, whose records live in RegistroH001.RegistrosH005
 * and then in each parent's list.
 */
namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    public interface IBlocoH
    {
        IRegistroH001 RegistroH001 { get; }

        IRegistroH005 NovoRegistroH005();

        IRegistroH010 NovoRegistroH010();

        IRegistroH020 NovoRegistroH020();
    }
}
