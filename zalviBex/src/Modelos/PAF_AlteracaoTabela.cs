using System;

namespace zalviBex.Modelos
{
    /// <summary>
    /// Registro de uma alteração feita numa tabela (PAF-ECF).
    /// </summary>
    public class PAF_AlteracaoTabela
    {
        public virtual Int32 Id { get; set; }
        public virtual String Tabela { get; set; }
        public virtual Int32 CodigoRegistro { get; set; }
        public virtual String TipoModificacao { get; set; }
        public virtual DateTime DataModificacao { get; set; }
        public virtual DateTime DataHoraModificacao { get; set; }
    }
}
