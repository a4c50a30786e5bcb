using System;

namespace zalviBex.Modelos
{
    /// <summary>
    /// Registro R03 do PAF-ECF: um totalizador parcial da Redução Z (R02) a que pertence.
    /// </summary>
    public class PAF_R03
    {
        public virtual Int32 Id { get; set; }
        public virtual String CRZ { get; set; }
        public virtual String TotalizadorParcial { get; set; }
        public virtual Decimal ValorAcumulado { get; set; }
        public virtual String SerieECF { get; set; }
        public virtual PAF_R02 R02 { get; set; }
    }
}
