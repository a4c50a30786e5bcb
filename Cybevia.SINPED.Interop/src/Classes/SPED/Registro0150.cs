using Cybevia.SINPED.Interop.Interfaces.SpedFiscal;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// Tabela de cadastro do participante (registro 0150). Criado por Bloco0.NovoRegistro0150.
    /// </summary>
    public class Registro0150 : IRegistro0150
    {
        #region IRegistro0150 Members

        /// <summary>
        /// Código de identificação do participante no arquivo
        /// </summary>
        public string COD_PART { get; set; }

        /// <summary>
        /// Nome pessoal ou empresarial do participante
        /// </summary>
        public string NOME { get; set; }

        /// <summary>
        /// Código do país do participante, conforme a tabela do Banco Central
        /// </summary>
        public string COD_PAIS { get; set; }

        /// <summary>
        /// CNPJ do participante
        /// </summary>
        public string CNPJ { get; set; }

        /// <summary>
        /// CPF do participante
        /// </summary>
        public string CPF { get; set; }

        /// <summary>
        /// Inscrição Estadual do participante
        /// </summary>
        public string IE { get; set; }

        /// <summary>
        /// Código do município, conforme a tabela IBGE
        /// </summary>
        public string COD_MUN { get; set; }

        /// <summary>
        /// Número de inscrição do participante na SUFRAMA
        /// </summary>
        public string SUFRAMA { get; set; }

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

        #endregion
    }
}
