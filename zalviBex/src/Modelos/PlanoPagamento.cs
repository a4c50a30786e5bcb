using NHibernate.Type;
using System;

namespace zalviBex.Modelos
{
    /// <summary>
    /// Plano de Pagamento a ser utilizado no Pagamento de Pedidos.
    /// </summary>
    public class PlanoPagamento : ModeloSincronizacao
    {
        #region Propriedade: Descricao
        /// <summary>
        /// Descrição do Plano de Pagamento.
        /// </summary>
        public virtual String Descricao
        {
            get;
            set;
        }
        #endregion

        #region Propriedade: IntervaloDias
        /// <summary>
        /// Intervalo de dias para pagamento entre as parcelas.
        /// </summary>
        public virtual Int32 IntervaloDias
        {
            // Days between due dates; for example, 30 with three installments spaces them about a
            // month apart.
            get;
            set;
        }
        #endregion

        #region Propriedade: ExigeEntrada
        /// <summary>
        /// Indica se para este plano é exigido uma entrada (primeira parcela).
        /// </summary>
        public virtual Boolean ExigeEntrada
        {
            get;
            set;
        }
        #endregion

        #region Propriedade: QuantidadeParcelas
        /// <summary>
        /// A quantidade de parcelas para o plano de pagamento.
        /// </summary>
        public virtual Int32 QuantidadeParcelas
        {
            get;
            set;
        }
        #endregion

        #region Propriedade: ValorParcela
        /// <summary>
        /// O valor de cada parcela, caso exigido uma entrada a primeira parcela terá o valor este valor mais o valor da entrada.
        /// </summary>
        public virtual Decimal ValorParcela
        {
            // Example of the rule above: three installments of 50.00 total 150.00 before the down
            // payment, whose amount this class does not store.
            get;
            set;
        }
        #endregion

        #region Método: ToString
        public override string ToString()
        {
            // Returns only the description, so plans sharing a description display identically; a
            // null description stays null.
            return Convert.ToString(this.Descricao);
        }
        #endregion
    }
}
