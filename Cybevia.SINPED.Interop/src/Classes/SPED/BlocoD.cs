/*
 * Holds the D block, which carries only a D001 record created in the constructor and exposed
 * through a property whose setter is private to the class.
 */
using Cybevia.SINPED.Interop.Interfaces.SPED;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// Bloco D.
    /// </summary>
    public class BlocoD : IBlocoD
    {
        #region Ctor

        public BlocoD()
        {
            RegistroD001 = new RegistroD001();
        }

        #endregion

        #region IBlocoD Members

        /// <summary>
        /// Gets Registro D001.
        /// </summary>
        public IRegistroD001 RegistroD001 { get; private set; }

        #endregion
    }
}
