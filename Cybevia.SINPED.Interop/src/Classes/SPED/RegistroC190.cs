using Cybevia.SINPED.Interop.Interfaces.SPED;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// Registro analítico do documento (registro C190): totais por CST, CFOP e alíquota de uma nota C100.
    /// </summary>
    public class RegistroC190 : IRegistroC190
    {
        #region IRegistroC190 Members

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
        /// Parcela correspondente ao valor da base de cálculo do ICMS
        /// </summary>
        public decimal VL_BC_ICMS { get; set; }

        /// <summary>
        /// Parcela correspondente ao valor do ICMS
        /// </summary>
        public decimal VL_ICMS { get; set; }

        /// <summary>
        /// Parcela correspondente ao valor da base de cálculo do ICMS da substituição tributária
        /// </summary>
        public decimal VL_BC_ICMS_ST { get; set; }

        /// <summary>
        /// Parcela correspondente ao valor creditado/debitado do ICMS da substituição tributária
        /// </summary>
        public decimal VL_ICMS_ST { get; set; }

        /// <summary>
        /// Valor não tributado em função da redução da base de cálculo do ICMS
        /// </summary>
        public decimal VL_RED_BC { get; set; }

        /// <summary>
        /// Parcela correspondente ao valor do IPI
        /// </summary>
        public decimal VL_IPI { get; set; }

        /// <summary>
        /// Código da observação do lançamento fiscal (campo 02 do registro 0460)
        /// </summary>
        public string COD_OBS { get; set; }

        #endregion
    }
}
