/*
 * Represents a city with an id, name, `CodigoIbge` and state, lists the 27 Brazilian state
 * abbreviations, and formats a display label.
 */
using FluentNHibernate.Mapping;

namespace zalviBex.Modelos
{
	public class Cidade : ModeloSincronizacao
	{
        #region Propriedades

        /// <summary>
        /// Members are virtual so NHibernate can generate lazy-loading proxies.
        /// </summary>
        public virtual int Id { get; set; }
        public virtual string Nome { get; set; }
        public virtual string CodigoIbge { get; set; }
        public virtual string UF { get; set; }

        /// <summary>
        /// The static array is shared by all callers and can be modified, since only the reference
        /// is assigned once.
        /// </summary>
        public static string[] ListaUF = new string[]{"AC",
        "AL",
        "AM",
        "AP",
        "BA",
        "CE",
        "DF",
        "ES",
        "GO",
        "MA",
        "MG",
        "MS",
        "MT",
        "PA",
        "PB",
        "PE",
        "PI",
        "PR",
        "RJ",
        "RN",
        "RO",
        "RR",
        "RS",
        "SC",
        "SE",
        "SP",
        "TO"};

        #endregion

        #region Construtores

        public Cidade()
        {

        }
        #endregion

        #region Metodos
        public override string ToString()
        {
            // Null parts concatenate as empty text; Nome "Recife" with UF "PE" gives "Recife -
            // PE".
            return Nome + " - " + UF;
        }

        #endregion

        #region Outros
        #endregion

    }
}
