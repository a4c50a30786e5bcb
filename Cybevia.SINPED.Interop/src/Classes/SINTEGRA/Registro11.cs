using Cybevia.SINPED.Interop.Interfaces.SINTEGRA;

namespace Cybevia.SINPED.Interop.Classes.SINTEGRA
{
    /// <summary>
    /// Classe que representa o registro 11 do arquivo SINTEGRA (dados complementares do informante)
    /// </summary>
    public class Registro11 : IRegistro11
    {
        #region IRegistro11 Members

        /// <summary>
        /// Bairro do estabelecimento
        /// </summary>
        public string Bairro { get; set; }

        /// <summary>
        /// Código de Endereçamento Postal, apenas números
        /// </summary>
        public string Cep { get; set; }

        /// <summary>
        /// Logradouro do estabelecimento
        /// </summary>
        public string Endereco { get; set; }

        /// <summary>
        /// Complemento do endereço
        /// </summary>
        public string Complemento { get; set; }

        /// <summary>
        /// Número do imóvel
        /// </summary>
        public string Numero { get; set; }

        /// <summary>
        /// Nome do contato responsável pelas informações
        /// </summary>
        public string Responsavel { get; set; }

        /// <summary>
        /// Telefone do contato, apenas números
        /// </summary>
        public string Telefone { get; set; }

        #endregion
    }
}
