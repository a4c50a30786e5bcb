using System;
using Cybevia.SINPED.Interop.Interfaces.SINTEGRA;

namespace Cybevia.SINPED.Interop.Classes.SINTEGRA
{
    /// <summary>
    /// Classe que representa um registro 75 do SINTEGRA
    /// </summary>
    public class Registro75 : IRegistro75
    {
        #region IRegistro75 Members

        /// <summary>
        /// Alíquota de ICMS do produto
        /// </summary>
        public decimal AliquotaICMS { get; set; }

        /// <summary>
        /// Alíquota de IPI do produto
        /// </summary>
        public decimal AliquotaIPI { get; set; }

        /// <summary>
        /// Base de cálculo da substituição tributária
        /// </summary>
        public decimal BaseST { get; set; }

        /// <summary>
        /// Código interno do produto
        /// </summary>
        public string Codigo { get; set; }

        /// <summary>
        /// Data de início da vigência das informações
        /// </summary>
        public DateTime DataInicial { get; set; }

        /// <summary>
        /// Data final da vigência das informações
        /// </summary>
        public DateTime DataFinal { get; set; }

        /// <summary>
        /// Descrição do produto
        /// </summary>
        public string Descricao { get; set; }

        /// <summary>
        /// Código NCM do produto
        /// </summary>
        public string NCM { get; set; }

        /// <summary>
        /// Redução de base de cálculo do produto
        /// </summary>
        public decimal Reducao { get; set; }

        /// <summary>
        /// Unidade de medida do produto
        /// <ver tabela 4.1.6 do manual>
        /// </summary>
        public string Unidade { get; set; }

        #endregion
    }
}
