using System;
using Cybevia.SINPED.Interop.Enums;
using Cybevia.SINPED.Interop.Interfaces;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// No property validates its value. Strings start null, DT_INI and DT_FIN start at
    /// DateTime.MinValue, and enum fields start at their zero value, so an unset field cannot be
    /// told from one set to those values. Util.CodVerToString turns COD_VER into its three-digit
    /// code.
    /// </summary>
    public class Registro0000 : IRegistro0000
    {
        #region IRegistro0000 Members

        /// <summary>
        /// Gets or sets CNPJ.
        /// </summary>
        public string CNPJ { get; set; }

        /// <summary>
        /// Gets or sets COD_FIN.
        /// </summary>
        public CodFinEnum COD_FIN { get; set; }

        /// <summary>
        /// Gets or sets COD_MUN.
        /// </summary>
        public string COD_MUN { get; set; }

        /// <summary>
        /// Gets or sets COD_VER.
        /// </summary>
        public CodVerEnum COD_VER { get; set; }

        /// <summary>
        /// Gets or setsCPF.
        /// </summary>
        public string CPF { get; set; }

        /// <summary>
        /// Gets or sets IE.
        /// </summary>
        public string IE { get; set; }

        /// <summary>
        /// Gets or sets IM.
        /// </summary>
        public string IM { get; set; }

        /// <summary>
        /// Gets or sets IND_ATIV.
        /// </summary>
        public IndAtivEnum IND_ATIV { get; set; }

        /// <summary>
        /// Gets or sets IND_PERFIL.
        /// </summary>
        public IndPerfilEnum IND_PERFIL { get; set; }

        /// <summary>
        /// Gets or sets NOME.
        /// </summary>
        public string NOME { get; set; }

        /// <summary>
        /// Gets or sets SUFRAMA.
        /// </summary>
        public string SUFRAMA { get; set; }

        /// <summary>
        /// Gets or sets UF.
        /// </summary>
        public string UF { get; set; }

        /// <summary>
        /// Gets or sets DT_INI.
        /// </summary>
        public DateTime DT_INI { get; set; }

        /// <summary>
        /// Gets or sets DT_FIN.
        /// </summary>
        public DateTime DT_FIN { get; set; } 
        #endregion
    }
}
