using System;
using Cybevia.SINPED.Interop.Interfaces.SPED;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// Nota fiscal de venda a consumidor (registro C350). SpedFiscal não grava este registro.
    /// </summary>
    public class RegistroC350 : IRegistroC350
    {
        #region IRegistroC350 Members

        /// <summary>
        /// Série do documento fiscal
        /// </summary>
        public string SER { get; set; }

        /// <summary>
        /// Subsérie do documento fiscal
        /// </summary>
        public string SUB_SER { get; set; }

        /// <summary>
        /// Número do documento fiscal
        /// </summary>
        public string NUM_DOC { get; set; }

        /// <summary>
        /// Data da emissão do documento fiscal
        /// </summary>
        public DateTime DT_DOC { get; set; }

        /// <summary>
        /// CNPJ ou CPF do destinatário
        /// </summary>
        public string CNPJ_CPF { get; set; }

        /// <summary>
        /// Valor das mercadorias constantes no documento fiscal
        /// </summary>
        public decimal VL_MERC { get; set; }

        /// <summary>
        /// Valor total do documento fiscal
        /// </summary>
        public decimal VL_DOC { get; set; }

        /// <summary>
        /// Valor total do desconto
        /// </summary>
        public decimal VL_DESC { get; set; }

        /// <summary>
        /// Valor total do PIS
        /// </summary>
        public decimal VL_PIS { get; set; }

        /// <summary>
        /// Valor total da COFINS
        /// </summary>
        public decimal VL_COFINS { get; set; }

        /// <summary>
        /// Código da conta analítica contábil debitada/creditada
        /// </summary>
        public string COD_CTA { get; set; }

        #endregion
    }
}
