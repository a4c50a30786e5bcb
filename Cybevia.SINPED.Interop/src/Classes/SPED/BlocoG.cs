/*
 * Holds the G block, which only carries a G001 record created once in the constructor and exposed
 * read-only.
 */
using Cybevia.SINPED.Interop.Interfaces.SPED;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    public class BlocoG : IBlocoG
    {
        #region Ctor.

        public BlocoG()
        {
            RegistroG001 = new RegistroG001();
        }

        #endregion

        #region IBlocoG members.

        public IRegistroG001 RegistroG001 { get; }

        #endregion
    }
}
