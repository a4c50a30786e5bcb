using Cybevia.SINPED.Interop.Interfaces.SpedFiscal;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// Representa o registro 0300.
    /// </summary>
    public class Registro0300 : IRegistro0300
    {
        #region IRegistro0300 Members

        /// <summary>
        /// Gets or sets COD_IND_BEM.
        /// </summary>
        public string COD_IND_BEM { get; set; }

        /// <summary>
        /// Gets or sets IDENT_MERC.
        /// </summary>
        public int IDENT_MERC { get; set; }

        /// <summary>
        /// Gets or sets DESC_ITEM.
        /// </summary>
        public string DESC_ITEM { get; set; }

        /// <summary>
        /// Gets or sets COD_PRNC.
        /// </summary>
        public string COD_PRNC { get; set; }

        /// <summary>
        /// Gets or sets COD_CTA.
        /// </summary>
        public string COD_CTA { get; set; }

        /// <summary>
        /// Gets or sets NR_PARC.
        /// </summary>
        public int NR_PARC { get; set; } 
        #endregion
    }
}
