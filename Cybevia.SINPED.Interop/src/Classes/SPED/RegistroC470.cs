using Cybevia.SINPED.Interop.Interfaces.SPED;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// Item do cupom fiscal (registro C470), gravado logo após o seu C460.
    /// </summary>
    public class RegistroC470 : IRegistroC470
    {
        #region IRegistroC470 Members

        /// <summary>
        /// Código do item (campo 02 do registro 0200)
        /// </summary>
        public string COD_ITEM { get; set; }

        /// <summary>
        /// Quantidade do item
        /// </summary>
        public decimal QTD { get; set; }

        /// <summary>
        /// Quantidade cancelada, no caso de cancelamento parcial de item
        /// </summary>
        public decimal QTD_CANC { get; set; }

        /// <summary>
        /// Unidade do item (campo 02 do registro 0190)
        /// </summary>
        public string UNID { get; set; }

        /// <summary>
        /// Valor total do item
        /// </summary>
        public decimal VL_ITEM { get; set; }

        /// <summary>
        /// Código da situação tributária, conforme a Tabela da Situação Tributária
        /// </summary>
        public string CST_ICMS { get; set; }

        /// <summary>
        /// Código fiscal de operação e prestação
        /// </summary>
        public string CFOP { get; set; }

        /// <summary>
        /// Alíquota do ICMS - carga tributária efetiva em percentual
        /// </summary>
        public decimal ALIQ_ICMS { get; set; }

        /// <summary>
        /// Valor do PIS
        /// </summary>
        public decimal VL_PIS { get; set; }

        /// <summary>
        /// Valor da COFINS
        /// </summary>
        public decimal VL_COFINS { get; set; }

        #endregion
    }
}
