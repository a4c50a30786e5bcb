namespace zalviBex.Modelos
{
    #region

    using System;


    #endregion

    /// <summary>
    /// Define um objeto  de negócios "Suprimento".
    /// </summary>
    public class Suprimento
    {
        /// <summary>
        /// Inicializa uma nova instância da classe Suprimento.
        /// </summary>
        public Suprimento()
        { 

        }

        #region Propriedades

        /// <summary>
        /// Pega ou atribui o identificador.
        /// </summary>
        public virtual int Id { get; set; }

        /// <summary>
        /// Pega ou atribui o movimento.
        /// </summary>
        public virtual Movimento Movimento { get; set; }

        /// <summary>
        /// Pega ou atribui o valor.
        /// </summary>
        public virtual decimal Valor { get; set; }

        /// <summary>
        /// Pega ou atribui data.
        /// </summary>
        public virtual DateTime Data { get; set; }

        /// <summary>
        /// Pega ou atribui a hora.
        /// </summary>
        public virtual string Hora { get; set; }

        /// <summary>
        /// Pega ou atribui o histórico.
        /// </summary>
        public virtual string Historico { get; set; }

        /// <summary>
        /// Pega ou atribui o código retaguarda.
        /// </summary>
        public virtual string CodigoRetaguarda { get; set; }

        /// <summary>
        /// Pega ou atribui o caixa (terminal) em que o suprimento foi feito.
        /// </summary>
        public virtual string NumeroCaixa { get; set; }

        /// <summary>
        /// Pega ou atribui um valor indicando se o registro foi sincronizado.
        /// </summary>
        public virtual bool Sincronizado { get; set; }

        #endregion

        #region Métodos

        /// <summary>
        /// Gera o código retaguarda do suprimento.
        /// </summary>
        public virtual void GerarCodigoRetaguarda()
        {
            var suprimento = this;
            var dataSuprimento = this.Data;
            var data = dataSuprimento.ToString("yyyy-MM-dd");
            // Hora must be set before this runs, as a null hour throws here. Only the colons are
            // removed, so the hour's length sets the code's length.
            var hora = this.Hora.Replace(":", "");
            // Id is read as it stands, so this should run after the Id has been assigned; before
            // that it is 0.
            var numero = this.Id;

            // The code is the date with dashes (10 characters), the hour's digits, then the Id
            // right-aligned in 14 characters. For example, "14:30:05" gives 6 digits, and Id 42
            // becomes twelve spaces then "42", for a total of 30 characters.
            suprimento.CodigoRetaguarda = string.Concat(data, hora, numero.ToString().PadLeft(14, ' '));
        }

        #endregion
    }
}
