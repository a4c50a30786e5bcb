using System;
using System.Collections.Generic;
using System.Linq;

namespace zalviBex.Modelos
{
    /// <summary>
    /// Representa uma promoção de produtos.
    /// </summary>
    public class Promocao : ModeloSincronizacao, ICloneable
    {
        #region Construtor: Promocao
        public Promocao()
            : base()
        {
            // Starts empty so ItemsAtivos can be read on a new promotion; assigning null through
            // the setter makes ItemsAtivos throw.
            this.Items = new List<PromocaoItem>();
        }
        #endregion

        #region Propriedade: Descricao
        /// <summary>
        /// Descrição da promoção.
        /// </summary>
        public virtual String Descricao
        {
            get;
            set;
        }
        #endregion

        #region Propriedade: DataInicial
        /// <summary>
        /// Data inicial da promoção.
        /// </summary>
        public virtual DateTime DataInicial
        {
            get;
            set;
        }
        #endregion

        #region Propriedade: DataFinal
        /// <summary>
        /// Data final da promoção.
        /// </summary>
        public virtual DateTime DataFinal
        {
            get;
            set;
        }
        #endregion

        #region Propriedade: Inativo
        /// <summary>
        /// Indica se está promoção está inativa.
        /// </summary>
        public virtual bool Inativo
        {
            get;
            set;
        }
        #endregion

        #region Propriedade: PercentualDesconto
        /// <summary>
        /// Indica o percentual de desconto a ser aplica em todos itens, caso o valor seja maior que zero não serão consideradas os valores dos itens.
        /// </summary>
        public virtual Decimal PercentualDesconto
        {
            // Any value above zero overrides each item's ValorVenda, as stated above; at zero the
            // item prices apply.
            get;
            set;
        }
        #endregion

        #region Propriedade: Items
        /// <summary>
        /// Os items da promoção.
        /// </summary>
        public virtual IList<PromocaoItem> Items
        {
            get;
            set;
        }
        #endregion

        #region Propriedade: ItemsAtivos
        /// <summary>
        /// Os items ativos da promoção.
        /// </summary>
        public virtual IList<PromocaoItem> ItemsAtivos
        {
            get
            {
                // Builds a new list on every read, so adding or removing here does not change
                // Items.
                return Items.Where(i => i.Inativo == false).ToList();
            }
        }
        #endregion

        #region Método: Clone
        public virtual object Clone()
        {
            // Unlike PromocaoItem.Clone, nothing here resets an identifier on the copy.
            return this.MemberwiseClone();
        }
        #endregion
    }
}
