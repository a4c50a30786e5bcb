using Cybevia.SINPED.Interop.Interfaces.SPED;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// Item do documento (registro C170). Pertence à lista RegistrosC170 da última nota C100.
    /// </summary>
    public class RegistroC170 : IRegistroC170
    {
        #region IRegistroC170 Members

        /// <summary>
        /// Número sequencial do item no documento fiscal
        /// </summary>
        public string NUM_ITEM { get; set; }

        /// <summary>
        /// Código do item (campo 02 do registro 0200)
        /// </summary>
        public string COD_ITEM { get; set; }

        /// <summary>
        /// Descrição complementar do item
        /// </summary>
        public string DESCR_COMPL { get; set; }

        /// <summary>
        /// Quantidade do item
        /// </summary>
        public decimal QTD { get; set; }

        /// <summary>
        /// Unidade do item (campo 02 do registro 0190)
        /// </summary>
        public string UNID { get; set; }

        /// <summary>
        /// Valor total do item
        /// </summary>
        public decimal VL_ITEM { get; set; }

        /// <summary>
        /// Valor do desconto comercial
        /// </summary>
        public decimal VL_DESC { get; set; }

        /// <summary>
        /// Movimentação física do item: 0 - Sim, 1 - Não
        /// </summary>
        public string IND_MOV { get; set; }

        /// <summary>
        /// Código da situação tributária referente ao ICMS
        /// </summary>
        public string CST_ICMS { get; set; }

        /// <summary>
        /// Código fiscal de operação e prestação
        /// </summary>
        public string CFOP { get; set; }

        /// <summary>
        /// Código da natureza da operação (campo 02 do registro 0400)
        /// </summary>
        public string COD_NAT { get; set; }

        /// <summary>
        /// Valor da base de cálculo do ICMS
        /// </summary>
        public decimal VL_BC_ICMS { get; set; }

        /// <summary>
        /// Alíquota do ICMS
        /// </summary>
        public decimal ALIQ_ICMS { get; set; }

        /// <summary>
        /// Valor do ICMS creditado/debitado
        /// </summary>
        public decimal VL_ICMS { get; set; }

        /// <summary>
        /// Valor da base de cálculo referente à substituição tributária
        /// </summary>
        public decimal VL_BC_ICMS_ST { get; set; }

        /// <summary>
        /// Alíquota do ICMS da substituição tributária na unidade da federação de destino
        /// </summary>
        public decimal ALIQ_ST { get; set; }

        /// <summary>
        /// Valor do ICMS referente à substituição tributária
        /// </summary>
        public decimal VL_ICMS_ST { get; set; }

        /// <summary>
        /// Indicador de período de apuração do IPI: 0 - Mensal, 1 - Decendial
        /// </summary>
        public string IND_APUR { get; set; }

        /// <summary>
        /// Código da situação tributária referente ao IPI
        /// </summary>
        public string CST_IPI { get; set; }

        /// <summary>
        /// Código de enquadramento legal do IPI
        /// </summary>
        public string COD_ENQ { get; set; }

        /// <summary>
        /// Valor da base de cálculo do IPI
        /// </summary>
        public decimal VL_BC_IPI { get; set; }

        /// <summary>
        /// Alíquota do IPI
        /// </summary>
        public decimal ALIQ_IPI { get; set; }

        /// <summary>
        /// Valor do IPI creditado/debitado
        /// </summary>
        public decimal VL_IPI { get; set; }

        /// <summary>
        /// Código da situação tributária referente ao PIS
        /// </summary>
        public string CST_PIS { get; set; }

        /// <summary>
        /// Valor da base de cálculo do PIS
        /// </summary>
        public decimal VL_BC_PIS { get; set; }

        /// <summary>
        /// Alíquota do PIS (em percentual)
        /// </summary>
        public decimal ALIQ_PIS_PERC { get; set; }

        /// <summary>
        /// Quantidade - base de cálculo do PIS
        /// </summary>
        public decimal QUANT_BC_PIS { get; set; }

        /// <summary>
        /// Alíquota do PIS (em reais)
        /// </summary>
        public decimal ALIQ_PIS_R { get; set; }

        /// <summary>
        /// Valor do PIS
        /// </summary>
        public decimal VL_PIS { get; set; }

        /// <summary>
        /// Código da situação tributária referente à COFINS
        /// </summary>
        public string CST_COFINS { get; set; }

        /// <summary>
        /// Valor da base de cálculo da COFINS
        /// </summary>
        public decimal VL_BC_COFINS { get; set; }

        /// <summary>
        /// Alíquota da COFINS (em percentual)
        /// </summary>
        public decimal ALIQ_COFINS_PERC { get; set; }

        /// <summary>
        /// Quantidade - base de cálculo da COFINS
        /// </summary>
        public decimal QUANT_BC_COFINS { get; set; }

        /// <summary>
        /// Alíquota da COFINS (em reais)
        /// </summary>
        public decimal ALIQ_COFINS_R { get; set; }

        /// <summary>
        /// Valor da COFINS
        /// </summary>
        public decimal VL_COFINS { get; set; }

        /// <summary>
        /// Código da conta analítica contábil debitada/creditada
        /// </summary>
        public string COD_CTA { get; set; }

        #endregion
    }
}
