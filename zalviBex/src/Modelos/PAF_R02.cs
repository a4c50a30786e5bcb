/*
 * Holds one R02 record as plain virtual properties, so NHibernate can proxy it; PAF_R03 points
 * back to it through its R02 property.
 */
using System;

namespace zalviBex.Modelos
{
    /// <summary>
    /// Registro R02 do PAF-ECF: uma Redução Z.
    /// </summary>
    public class PAF_R02
    {
        public virtual Int32 Id { get; set; }
        public virtual String SerieECF { get; set; }
        /// <summary>
        /// The counters are text, so leading zeros stay as written.
        /// </summary>
        public virtual String CRZ { get; set; }
        public virtual String CRO { get; set; }
        public virtual String COO { get; set; }
        public virtual DateTime DataMovimento { get; set; }
        public virtual DateTime DataEmissao { get; set; }
        /// <summary>
        /// The emission time is a TimeSpan kept apart from DataEmissao.
        /// </summary>
        public virtual TimeSpan HoraEmissao { get; set; }
        public virtual Decimal VendaBruta { get; set; }
        public virtual Decimal VendaLiquida { get; set; }
        public virtual Decimal GrandeTotal { get; set; }
        public virtual String COOInicial { get; set; }
        public virtual String COOFinal { get; set; }
    }
}
