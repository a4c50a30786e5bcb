using System;

namespace zalviBex.Modelos
{
    /// <summary>
    /// Regra para ser utilizada no calculo de impostos do pedido.
    /// </summary>
    public class RegraFiscal : ModeloSincronizacao
    {
        #region Propriedade: Tipo
        /// <summary>
        /// Define se esta regra é para CRT simples ou regime normal.
        /// </summary>
        public virtual Enums.TipoRegraFiscalEnum Tipo
        {
            get;
            set;
        }
        #endregion

        #region Propriedade: CST_CSOSN
        /// <summary>
        /// O CST a ser utilizado nesta regra.
        /// </summary>
        public virtual String CST_CSOSN
        {
            // Kept as text; whether it holds a CST or a CSOSN code follows Tipo.
            get;
            set;
        }
        #endregion

        #region Propriedade: GerarCreditoSN
        /// <summary>
        /// Como padrão esta propriedade é utilizada por padrão como false, e pode ser configurada para que nos calculos aconteça a geração de credito do SN.
        /// </summary>
        public virtual Boolean GerarCreditoSN
        {
            // A new instance starts false, since bool defaults to false, so no SN credit is
            // generated unless set.
            get;
            set;
        }
        #endregion

        #region Propriedade: GerarICMS
        /// <summary>
        /// Como padrão esta propriedade é utilizada por padrão como false, e pode ser configurada para que nos calculos aconteça a geração do calculo ICMS.
        /// </summary>
        public virtual Boolean GerarICMS
        {
            // Also false by default; TipoCalculo describes the ICMS calculation this flag enables.
            get;
            set;
        }
        #endregion

        #region Propriedade: TipoCalculo
        /// <summary>
        /// Qual tipo de calculo ICMS deve ser utilizado como base na regra fiscal.
        /// </summary>
        public virtual Enums.TipoCalculoRegraFiscalEnum TipoCalculo
        {
            get;
            set;
        }
        #endregion

        #region Propriedade: SubstituicaoTributaria
        /// <summary>
        /// Indica se a regra fiscal é de substituição tributária.
        /// </summary>
        public virtual Boolean SubstituicaoTributaria
        {
            get;
            set;
        }
        #endregion

        #region Propriedade: SequenciaSincronizacao
        /// <summary>
        /// Sequencia utilizada pelo mecanismo de sincronização dos dados do PDV com a retaguarda.
        /// </summary>
        public virtual Int64 SequenciaSincronizacao
        {
            // Int64, matching Sincronizacao.Sequencia, the per-table counter kept for the same
            // synchronization.
            get;
            set;
        }
        #endregion
    }
}
