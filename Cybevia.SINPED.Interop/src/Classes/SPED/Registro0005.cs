using Cybevia.SINPED.Interop.Interfaces.SpedFiscal;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// Dados complementares da entidade (registro 0005).
    /// </summary>
    public class Registro0005 : IRegistro0005
    {
        #region IRegistro0005 Members

        /// <summary>
        /// Nome de fantasia associado ao nome empresarial
        /// </summary>
        public string FANTASIA { get; set; }

        /// <summary>
        /// Código de Endereçamento Postal
        /// </summary>
        public string CEP { get; set; }

        /// <summary>
        /// Logradouro e endereço do imóvel
        /// </summary>
        public string ENDERECO { get; set; }

        /// <summary>
        /// Número do imóvel
        /// </summary>
        public string NUM { get; set; }

        /// <summary>
        /// Dados complementares do endereço
        /// </summary>
        public string COMPL { get; set; }

        /// <summary>
        /// Bairro em que o imóvel está situado
        /// </summary>
        public string BAIRRO { get; set; }

        /// <summary>
        /// Número do telefone (DDD+FONE)
        /// </summary>
        public string FONE { get; set; }

        /// <summary>
        /// Número do fax
        /// </summary>
        public string FAX { get; set; }

        /// <summary>
        /// Endereço do correio eletrônico
        /// </summary>
        public string EMAIL { get; set; }

        #endregion
    }
}
