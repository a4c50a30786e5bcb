using Cybevia.SINPED.Interop.Enums;
using Cybevia.SINPED.Interop.Interfaces;
using Cybevia.SINPED.Interop.Interfaces.SpedFiscal;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// No validation is done here. Strings start null, ALIQ_ICMS starts at 0 and TIPO_ITEM at the
    /// enum's zero value, so an unset item looks the same as one set to those values.
    /// </summary>
    public class Registro0200 : IRegistro0200
    {
        #region IRegistro0200 Members

        /// <summary>
        /// Gets or sets COD_ITEM.
        /// </summary>
        public string COD_ITEM { get; set; }

        /// <summary>
        /// Gets or sets DESCR_ITEM.
        /// </summary>
        public string DESCR_ITEM { get; set; }

        /// <summary>
        /// Gets or sets COD_BARRA.
        /// </summary>
        public string COD_BARRA { get; set; }

        /// <summary>
        /// Gets or sets UNID_INV. 
        /// </summary>
        public string UNID_INV { get; set; }

        /// <summary>
        /// Gets or sets TIPO_ITEM.
        /// </summary>
        public TipoItemEnum TIPO_ITEM { get; set; }

        /// <summary>
        /// Gets or sets COD_NCM.
        /// </summary>
        public string COD_NCM { get; set; }

        /// <summary>
        /// Gets or sets COD_GEN. 
        /// </summary>
        public string COD_GEN { get; set; }

        /// <summary>
        /// Gets or sets ALIQ_ICMS.
        /// </summary>
        public decimal ALIQ_ICMS { get; set; } 
        #endregion
    }
}
