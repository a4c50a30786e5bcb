namespace zalviBex.Modelos
{
    #region


    #endregion

    /// <summary>
    /// Define um objeto  de negócios "Tributo".
    /// </summary>
    public class Tributo : ModeloSincronizacao
    {
        /// <summary>
        /// Inicializa uma nova instância da classe Tributo.
        /// </summary>
        public Tributo()
        { 

        }

        #region Propriedades

        /// <summary>
        /// Pega ou atribui a descrição.
        /// </summary>
        public virtual string Descricao { get; set; }

        /// <summary>
        /// Pega ou atribui o CST relacionado com PIS.
        /// </summary>
        public virtual string CST_PIS { get; set; }

        /// <summary>
        /// Pega ou atribui o CST relacionado com COFINS.
        /// </summary>
        public virtual string CST_COFINS { get; set; }

        /// <summary>
        /// Pega ou atribui o CST relacionado com o IPI.
        /// </summary>
        public virtual string CST_IPI { get; set; }

        /// <summary>
        /// Pega ou atribui o CST geral.
        /// </summary>
        public virtual string CST { get; set; }

        /// <summary>
        /// Pega ou atribui o CSOSN.
        /// </summary>
        public virtual string CSOSN { get; set; }

        /// <summary>
        /// Pega ou atribui a aliquota ISS.
        /// </summary>
        public virtual decimal AliquotaISS { get; set; }

        /// <summary>
        /// Pega ou atribui a aliquota INSS.
        /// </summary>
        public virtual decimal AliquotaINSS { get; set; }

        /// <summary>
        /// Pega ou atribui a aliquota IRRF.
        /// </summary>
        public virtual decimal AliquotaIRRF { get; set; }

        /// <summary>
        /// Pega ou atribui a aliquota do PIS.
        /// </summary>
        public virtual decimal AliquotaPIS { get; set; }

        /// <summary>
        /// Pega ou atribui a aliquota COFINS.
        /// </summary>
        public virtual decimal AliquotaCOFINS { get; set; }

        /// <summary>
        /// Pega ou atribui o cfop.
        /// </summary>
        public virtual string CFOP { get; set; }

        /// <summary>
        /// Pega ou atribui o valor da aliquota.
        /// </summary>
        public virtual decimal Aliquota { get; set; }

        /// <summary>
        /// Pega ou atribui a aliquota do ECF
        /// </summary>
        public virtual string AliquotaECF { get; set; }

        #endregion
    }
}
