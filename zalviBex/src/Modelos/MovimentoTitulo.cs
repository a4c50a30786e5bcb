/*
 * Plain model linking a Movimento to a Titulo with entry, exit and checked amounts plus a stored
 * difference; nothing here computes Diferenca, so whoever fills this object must set it.
 */
namespace zalviBex.Modelos
{
    /// <summary>
    /// Classe para titulo do movimento
    /// </summary>
    public class MovimentoTitulo
    {
        #region "Atributos"

        public virtual int Id { get; set; }

        public virtual Movimento Movimento { get; set; }

        public virtual Titulo Titulo { get; set; }

        public virtual decimal ValorEntrada { get; set; }

        public virtual decimal ValorSaida { get; set; }

        public virtual decimal ValorConferencia { get; set; }

        public virtual decimal Diferenca { get; set; }

        public virtual string DescTitulo { get; set; }

        #endregion
    }
}
