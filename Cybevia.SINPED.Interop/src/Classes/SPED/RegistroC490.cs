using Cybevia.SINPED.Interop.Interfaces.SPED;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// Registro analítico do movimento diário (registro C490), gravado depois dos cupons da redução Z.
    /// </summary>
    public class RegistroC490 : IRegistroC490
    {
        #region IRegistroC490 Members

        /// <summary>
        /// Código da situação tributária
        /// </summary>
        public string CST_ICMS { get; set; }

        /// <summary>
        /// Código fiscal de operação e prestação
        /// </summary>
        public string CFOP { get; set; }

        /// <summary>
        /// Alíquota do ICMS
        /// </summary>
        public decimal ALIQ_ICMS { get; set; }

        /// <summary>
        /// Valor da operação na combinação de CST_ICMS, CFOP e alíquota do ICMS
        /// </summary>
        public decimal VL_OPR { get; set; }

        /// <summary>
        /// Valor acumulado da base de cálculo do ICMS
        /// </summary>
        public decimal VL_BC_ICMS { get; set; }

        /// <summary>
        /// Código da observação do lançamento fiscal (campo 02 do registro 0460)
        /// </summary>
        public string COD_OBS { get; set; }

        /// <summary>
        /// Valor acumulado do ICMS
        /// </summary>
        public decimal VL_ICMS { get; set; }

        #endregion
    }
}
