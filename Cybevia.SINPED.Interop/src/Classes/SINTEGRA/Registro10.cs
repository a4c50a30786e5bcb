using Cybevia.SINPED.Interop.Interfaces.SINTEGRA;

namespace Cybevia.SINPED.Interop.Classes.SINTEGRA
{
    /// <summary>
    /// Classe que representa o registro 10 do arquivo SINTEGRA
    /// </summary>
    public class Registro10 : IRegistro10
    {
        #region IRegistro10 Members

        /// <summary>
        /// CNPJ do contribuinte
        /// </summary>
        public string CNPJ { get; set; }

        /// <summary>
        /// Inscrição estadual do contribuinte
        /// </summary>
        public string Inscricao { get; set; }

        /// <summary>
        /// Cidade da empresa
        /// </summary>
        public string Cidade { get; set; }

        /// <summary>
        /// Código do convênio, tabela 4.1.1 do manual
        /// Geralmente para PE = 1
        /// </summary>
        public string CodigoConvenio { get; set; }

        /// <summary>
        /// Razão social do contribuinte
        /// </summary>
        public string RazaoSocial { get; set; }

        /// <summary>
        /// Estado da empresa, 2 caracteres
        /// </summary>
        public string Estado { get; set; }

        /// <summary>
        /// Natureza das operações, tabela 4.1.2 do manual
        /// Geralmente para PE = 1
        /// </summary>
        public string NaturezaInformacoes { get; set; }

        /// <summary>
        /// Telefone do contribuinte, apenas números
        /// </summary>
        public string Telefone { get; set; }

        /// <summary>
        /// Data inicial relativa ao período de apuração
        /// Formato aceito: AAAAMMDD
        /// </summary>
        public string DataInicial { get; set; }

        /// <summary>
        /// Data final relativa ao período de apuração
        /// Formato aceito: AAAAMMDD
        /// </summary>
        public string DataFinal { get; set; }

        /// <summary>
        /// Finalidade do arquivo, no PE 99% das vezes é 3
        /// </summary>
        public string FinalidadeArquivo { get; set; }

        #endregion
    }
}
