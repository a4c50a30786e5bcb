/*
 * Holds one R06 record as plain virtual properties for NHibernate, with no logic of its own.
 */
using System;

namespace zalviBex.Modelos
{
    /// <summary>
    /// Registro R06 do PAF-ECF: um documento emitido pelo ECF.
    /// </summary>
    public class PAF_R06
    {
        public virtual Int32 Id { get; set; }
        public virtual String SerieECF { get; set; }
        public virtual String COO { get; set; }
        public virtual String GNF { get; set; }
        public virtual String GRG { get; set; }
        public virtual String CDC { get; set; }
        public virtual String Denominacao { get; set; }
        public virtual DateTime DataEmissao { get; set; }
        /// <summary>
        /// Kept as a TimeSpan apart from DataEmissao; nothing here joins the two.
        /// </summary>
        public virtual TimeSpan HoraEmissao { get; set; }
    }
}
