using Cybevia.SINPED.Interop.Interfaces.SpedFiscal;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// Dados do contabilista (registro 0100).
    /// </summary>
    public class Registro0100 : IRegistro0100
    {
        #region IRegistro0100 Members

        /// <summary>
        /// Nome do contabilista
        /// </summary>
        public string NOME { get; set; }

        /// <summary>
        /// Número de inscrição do contabilista no CPF
        /// </summary>
        public string CPF { get; set; }

        /// <summary>
        /// Número de inscrição do contabilista no Conselho Regional de Contabilidade
        /// </summary>
        public string CRC { get; set; }

        /// <summary>
        /// Número de inscrição do escritório de contabilidade no CNPJ, se houver
        /// </summary>
        public string CNPJ { get; set; }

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

        /// <summary>
        /// Código do município, conforme tabela IBGE
        /// </summary>
        public string COD_MUN { get; set; }

        #endregion
    }
}
