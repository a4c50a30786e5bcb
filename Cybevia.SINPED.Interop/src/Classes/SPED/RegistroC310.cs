using Cybevia.SINPED.Interop.Interfaces.SPED;
using Cybevia.SINPED.Interop.Enums;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// Número da 1ª nota cancelada. Número do documento fiscal de cancelamento referente à Nota fiscal/Conta de Energia Elétrica objeto do cancelamento
    /// </summary>
    public class RegistroC310 : IRegistroC310
    {
        #region IRegistroC310 Members

        /// <summary>
        /// Número do documento fiscal de cancelamento referente à Nota fiscal/Conta de Energia Elétrica objeto do cancelamento
        /// </summary>
        public string NUM_DOC_CANC { get; set; }

        #endregion
    }
}
