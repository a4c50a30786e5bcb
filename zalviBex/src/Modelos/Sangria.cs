using System;

namespace zalviBex.Modelos
{
    /// <summary>
    /// Representa uma sangria no movimento.
    /// </summary>
    public class Sangria
    {
        #region Propriedade: Id
        /// <summary>
        /// Identificador da sangria.
        /// </summary>
        public virtual Int32 Id
        {
            get;
            set;
        }
        #endregion

        #region Propriedade: Movimento
        /// <summary>
        /// O movimento da sangria.
        /// </summary>
        public virtual Movimento Movimento
        {
            get;
            set;
        }
        #endregion

        #region Propriedade: Valor
        /// <summary>
        /// O valor da sangria.
        /// </summary>
        public virtual Decimal Valor
        {
            get;
            set;
        }
        #endregion

        #region Propriedade: Data
        /// <summary>
        /// A data da sangria.
        /// </summary>
        public virtual DateTime Data
        {
            get;
            set;
        }
        #endregion

        #region Propriedade: Hora
        /// <summary>
        /// A hora da sangria.
        /// </summary>
        public virtual String Hora
        {
            // Text such as 14:07; colons are removed when building CodigoRetaguarda.
            get;
            set;
        }
        #endregion

        #region Propriedade: Historico
        /// <summary>
        /// Um historico para sangria.
        /// </summary>
        public virtual String Historico
        {
            get;
            set;
        }
        #endregion

        #region Propriedade: CodigoRetaguarda
        /// <summary>
        /// O codigo da sangria na retaguarda.
        /// </summary>
        public virtual String CodigoRetaguarda
        {
            get;
            set;
        }
        #endregion

        #region Propriedade: NumeroCaixa
        /// <summary>
        /// O caixa (terminal) em que a sangria foi feita.
        /// </summary>
        public virtual String NumeroCaixa
        {
            get;
            set;
        }
        #endregion

        #region Propriedade: Sincronizado
        /// <summary>
        /// Indica se esta sangria foi sincronizada.
        /// </summary>
        public virtual Boolean Sincronizado
        {
            get;
            set;
        }
        #endregion

        #region Método: GerarCodigoRetaguarda
        /// <summary>
        /// Gera o codigo de identificação da sangria na retaguarda.
        /// </summary>
        public virtual void GerarCodigoRetaguarda()
        {
            // The format uses hh, a 12-hour clock: 14:07 gives 0207, and a Data with no time part
            // gives 1200 for hhmm. Hora then adds its digits without colons, so 14:07:30 adds
            // 140730. Hora must not be null, and Id should be set before calling, since Id 0
            // leaves the last part as fill characters only.
            CodigoRetaguarda = Data.ToString("yyMMddhhmm") + Hora.Replace(":", "") + Id.ToString().PadLeft(20, '0');
        }
        #endregion
    }
}
