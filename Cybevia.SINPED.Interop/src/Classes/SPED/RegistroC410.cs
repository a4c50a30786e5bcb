using Cybevia.SINPED.Interop.Interfaces.SPED;
using Cybevia.SINPED.Interop.Enums;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// Holds only PIS and COFINS totals. SpedFiscal never writes this record.
    /// </summary>
    public class RegistroC410 : IRegistroC410
    {
        #region IRegistroC410 Members

        /// <summary>
        /// Valor total do PIS das operações não-cumulativas
        /// </summary>
        public decimal VL_PIS { get; set; }

        /// <summary>
        /// Valor total da COFINS das operações não-cumulativas
        /// </summary>
        public decimal VL_COFINS { get; set; }

        #endregion
    }
}
