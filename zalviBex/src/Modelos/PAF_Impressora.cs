using System;

namespace zalviBex.Modelos
{
    /// <summary>
    /// Impressora fiscal (ECF) cadastrada para o PAF-ECF.
    /// </summary>
    public class PAF_Impressora
    {
        public virtual Int32 Id { get; set; }
        public virtual String Serie { get; set; }
        public virtual String Marca { get; set; }
        public virtual String Modelo { get; set; }
    }
}
