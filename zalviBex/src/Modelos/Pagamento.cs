/*
 * Holds one payment as plain virtual auto-properties: a payment type, a decimal amount and an
 * untyped payload object, with no logic of its own.
 */
using zalviBex.Enums;
using System;

namespace zalviBex.Modelos
{
    public class Pagamento
    {
        #region Propriedade: TipoPagamento
        public virtual TipoPagamentoEnum TipoPagamento
        {
            get;
            set;
        }
        #endregion

        #region Propriedade: Valor
        public virtual decimal Valor
        {
            get;
            set;
        }
        #endregion

        #region Propriedade: ObjetoPagamento
        /// <summary>
        /// Typed as Object, so readers must cast it back to whatever was stored; nothing here ties
        /// its runtime type to TipoPagamento.
        /// </summary>
        public virtual Object ObjetoPagamento
        {
            get;
            set;
        }
        #endregion
    }
}
