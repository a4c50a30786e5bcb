/*
 * Plain model for an NCM entry: code, description, four tax amounts split by origin, a version and
 * a source string, plus the sync fields inherited from ModeloSincronizacao.
 */
namespace zalviBex.Modelos
{
    public class NCM : ModeloSincronizacao
    {

        #region "Campos"

        public virtual string CodigoNCM { get; set; }

        public virtual string Descricao { get; set; }

        public virtual decimal ImpostosExterior { get; set; }

        public virtual decimal ImpostosFederais { get; set; }

        public virtual decimal ImpostosEstaduais { get; set; }

        public virtual decimal ImpostosMunicipais { get; set; }

        public virtual string Versao { get; set; }

        public virtual string Fonte { get; set; }

        #endregion
    }
}
