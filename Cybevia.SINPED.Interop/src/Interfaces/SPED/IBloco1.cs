/*
 * Exposes Registro1001 and a factory for the IRegistro1010 entries that belong in
 * Registro1001.Registros1010.
 */
namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    public interface IBloco1
    {
        IRegistro1001 Registro1001 { get; }

        IRegistro1010 NovoRegistro1010();
    }
}
