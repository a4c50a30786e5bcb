using System;

namespace zalviBex.Modelos
{
    /// <summary>
    /// Representa um item de uma promoção de produtos.
    /// </summary>
    public class PromocaoItem : ModeloSincronizacao, ICloneable
    {
        #region Propriedade: Id
        /// <summary>
        /// Identificador do item de promoção.
        /// </summary>
        public virtual Int32 Id
        {
            get;
            set;
        }
        #endregion

        #region Propriedade: Promocao
        /// <summary>
        /// Promoção que o item pertence.
        /// </summary>
        public virtual Promocao Promocao
        {
            get;
            set;
        }
        #endregion

        #region Propriedade: Produto
        /// <summary>
        /// O produto do item.
        /// </summary>
        public virtual Produto Produto
        {
            get;
            set;
        }
        #endregion

        #region Propriedade: ValorVenda
        /// <summary>
        /// O valor de venda do produto.
        /// </summary>
        public virtual Decimal ValorVenda
        {
            // Ignored when the owning promotion's PercentualDesconto is above zero.
            get;
            set;
        }
        #endregion

        #region Propriedade: Inativo
        /// <summary>
        /// Indica se este item está inativo.
        /// </summary>
        public virtual bool Inativo
        {
            // Items flagged here are left out of Promocao.ItemsAtivos but remain in Items.
            get;
            set;
        }
        #endregion

        #region Método: Clone
        public virtual object Clone()
        {
            PromocaoItem retorno = (PromocaoItem)this.MemberwiseClone();
            // Resets Id to 0 so the copy carries no identifier of the original and can be stored
            // as a separate item.
            retorno.Id = default(int);
            return retorno;
        }
        #endregion
    }
}
