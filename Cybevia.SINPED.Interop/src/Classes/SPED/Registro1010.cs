using Cybevia.SINPED.Interop.Interfaces.SPED;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// Obrigatoriedade de registros do bloco 1 (registro 1010). Cada indicador é S ou N.
    /// </summary>
    public class Registro1010 : IRegistro1010
    {
        #region IRegistro1010 Members

        /// <summary>
        /// Reg. 1800 - Transporte aéreo
        /// </summary>
        public string IND_AER { get; set; }

        /// <summary>
        /// Reg. 1600 - Vendas com cartão de crédito ou débito
        /// </summary>
        public string IND_CART { get; set; }

        /// <summary>
        /// Reg. 1200 - Crédito de ICMS a ser transferido
        /// </summary>
        public string IND_CCRF { get; set; }

        /// <summary>
        /// Reg. 1300 - Combustíveis
        /// </summary>
        public string IND_COMB { get; set; }

        /// <summary>
        /// Reg. 1500 - Fornecimento de energia elétrica
        /// </summary>
        public string IND_EE { get; set; }

        /// <summary>
        /// Reg. 1100 - Exportação
        /// </summary>
        public string IND_EXP { get; set; }

        /// <summary>
        /// Reg. 1700 - Formulários de documentos fiscais
        /// </summary>
        public string IND_FORM { get; set; }

        /// <summary>
        /// Reg. 1390 - Usinas de açúcar e álcool
        /// </summary>
        public string IND_USINA { get; set; }

        /// <summary>
        /// Reg. 1400 - Valores agregados
        /// </summary>
        public string IND_VA { get; set; }

        #endregion
    }
}
