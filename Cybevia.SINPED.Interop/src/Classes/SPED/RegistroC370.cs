using Cybevia.SINPED.Interop.Interfaces.SPED;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// Itens do documento de venda a consumidor (registro C370). SpedFiscal não grava este registro.
    /// </summary>
    public class RegistroC370 : IRegistroC370
    {
        #region IRegistroC370 Members

        /// <summary>
        /// Número sequencial do item no documento fiscal
        /// </summary>
        public string NUM_ITEM { get; set; }

        /// <summary>
        /// Código do item (campo 02 do registro 0200)
        /// </summary>
        public string COD_ITEM { get; set; }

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
        /// Valor total do desconto no item
        /// </summary>
        public decimal VL_DESC { get; set; }

        #endregion
    }
}
