using System;

namespace zalviBex.Modelos
{
    /// <summary>
    /// Modelo que define a referência de um produto, essa referência pode ser por codigo de barra ou apenas um alias.
    /// </summary>
    public class ProdutoReferencia
    {
        #region Propriedade: Id
        /// <summary>
        /// Identificador da referência.
        /// </summary>
        public virtual Int32 Id
        {
            get;
            set;
        }
        #endregion

        #region Propriedade: CodigoBarra
        /// <summary>
        /// O código de barra referente ao produto.
        /// </summary>
        public virtual String CodigoBarra
        {
            // May hold a plain alias instead of a scannable barcode, so do not assume digits only
            // or a fixed length.
            get;
            set;
        }
        #endregion

        #region Propriedade: Produto
        /// <summary>
        /// O produto que esta referência faz parte.
        /// </summary>
        public virtual Produto Produto
        {
            get;
            set;
        }
        #endregion

        #region Propriedade: Inativo
        /// <summary>
        /// Informa se este item está inativo.
        /// </summary>
        public virtual bool Inativo
        {
            // Setting this only flags the reference; it stays linked to its Produto.
            get;
            set;
        }
        #endregion
    }
}
