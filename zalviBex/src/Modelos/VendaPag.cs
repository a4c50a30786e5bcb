namespace zalviBex.Modelos
{
    #region

    using System;

    #endregion

    /// <summary>
    /// Define um objeto  de negócios "VendaPag".
    /// </summary>
    public class VendaPag
    {
        /// <summary>
        /// Inicializa uma nova instância da classe VendaPag.
        /// </summary>
        public VendaPag()
        {
        }

        #region Propriedades

        /// <summary>
        /// Pega ou atribui o identificador.
        /// </summary>
        public virtual int Id { get; set; }

        /// <summary>
        /// Pega ou atribui a sequencia.
        /// </summary>
        public virtual int Sequencia { get; set; }

        /// <summary>
        /// Pega ou atribui a venda.
        /// </summary>
        public virtual Venda Venda { get; set; }

        /// <summary>
        /// Pega ou atribui o valor pago.
        /// </summary>
        public virtual decimal ValorPago { get; set; }

        /// <summary>
        /// Pega ou atribui o Valor informado.
        /// </summary>
        public virtual decimal ValorInformado { get; set; }

        /// <summary>
        /// Pega ou atribui o título do documento.
        /// </summary>
        public virtual Titulo Titulo { get; set; }

        /// <summary>
        /// Pega ou atribui a data do vencimento.
        /// </summary>
        public virtual DateTime DataVencimento { get; set; }

        /// <summary>
        /// Pega ou atribui um informado referente ao pagamento.
        /// </summary>
        public virtual object ObjetoPagamento { get; set; }

        /// <summary>
        /// Pega ou atribui o valor do troco.
        /// </summary>
        public virtual decimal ValorTroco { get; set; }

        #endregion

        /// <summary>
        /// Cópia do pagamento para gravar em outro banco (sincronização). Sem manterId a cópia fica
        /// com Id 0 e ganha um novo ao ser gravada. sessao é a sessão de onde o pagamento foi lido:
        /// a cópia continua apontando para os mesmos título e venda, que o chamador troca se
        /// precisar.
        /// </summary>
        public virtual object Clone(bool manterId, NHibernate.ISession sessao)
        {
            VendaPag copia = (VendaPag)MemberwiseClone();
            if (!manterId)
                copia.Id = 0;
            return copia;
        }
    }
}
