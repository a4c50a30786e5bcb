using Cybevia.SINPED.Interop.Interfaces.SPED;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// Representa o bloco 1.
    /// </summary>
    public class Bloco1 : IBloco1
    {
        #region Ctor

        /// <summary>
        /// Registro1001 has no setter, so this instance is never null or replaced.
        /// </summary>
        public Bloco1()
        {
            Registro1001 = new Registro1001();
        }

        #endregion

        #region IBloco1 Members

        /// <summary>
        /// Gets Registro 1001.
        /// </summary>
        public IRegistro1001 Registro1001 { get; }

        /// <summary>
        /// Instancia um novo Registro 1010.
        /// </summary>
        /// <returns>Nova instancia de Registro 1010.</returns>
        public IRegistro1010 NovoRegistro1010()
        {
            // New 1010 records go into the list on Registro1001, not onto the block itself.
            IRegistro1010 reg1010 = new Registro1010();
            Registro1001.Registros1010.Add(reg1010);
            return reg1010;
        } 
        #endregion
    }
}
