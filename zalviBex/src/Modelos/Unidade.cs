namespace zalviBex.Modelos
{
    #region


    #endregion

    /// <summary>
    /// Define um objeto  de negócios "Unidade".
    /// </summary>
    public class Unidade : ModeloSincronizacao
    {
        /// <summary>
        /// Inicializa uma nova instância da classe Unidade.
        /// </summary>
        public Unidade()
        { 

        }

        #region Propriedades

        /// <summary>
        /// Pega ou atribui a sigla.
        /// </summary>
        public virtual string Sigla { get; set; }

        /// <summary>
        /// Pega ou atribui a descrição.
        /// </summary>
        public virtual string Descricao { get; set; }

        #endregion
    }
}
