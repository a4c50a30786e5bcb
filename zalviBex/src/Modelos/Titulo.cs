namespace zalviBex.Modelos
{
    #region

    using ACBrFramework.TEFD;

    using zalviBex.Enums;

    #endregion

    /// <summary>
    /// Define um objeto  de negócios "Titulo".
    /// </summary>
    public class Titulo : ModeloSincronizacao
    {
        /// <summary>
        /// Inicializa uma nova instância da classe Titulo.
        /// </summary>
        public Titulo()
        { 
            // Sets gpNenhum explicitly, so a new payment type has no TEF manager instead of the
            // enum's zero value. When NHibernate loads a row, it replaces this through the setter.
            this.GerenciadorTEF = TefTipo.gpNenhum;
        }

        #region Propriedades

        /// <summary>
        /// Pega ou atribui a descrição.
        /// </summary>
        public virtual string Descricao { get; set; }

        /// <summary>
        /// Pega ou atribui o tipo do titulo.
        /// </summary>
        public virtual TipoTituloEnum TipoTitulo { get; set; }

        /// <summary>
        /// Pega ou atribui o código do pagamento para PDV.
        /// </summary>
        public virtual string CodigoPDV { get; set; }

        /// <summary>
        /// Pega ou atribui um valor indicando se permite o pagamento no PDV.
        /// </summary>
        public virtual bool PermitirPDV { get; set; }

        /// <summary>
        /// Pega ou atribui a descrição do ECF.
        /// </summary>
        public virtual string DescricaoECF { get; set; }

        /// <summary>
        /// Pega ou atribui a descricao do gerenciador tef a ser reconhecido para este titulo do documento.
        /// </summary>
        public virtual TefTipo GerenciadorTEF { get; set; }

        #endregion
    }
}
