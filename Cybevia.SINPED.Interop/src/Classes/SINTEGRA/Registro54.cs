using Cybevia.SINPED.Interop.Interfaces.SINTEGRA;

namespace Cybevia.SINPED.Interop.Classes.SINTEGRA
{
    /// <summary>
    /// Classe que representa o registro 54 do arquivo SINTEGRA (item da nota fiscal)
    /// </summary>
    public class Registro54 : IRegistro54
    {
        #region IRegistro54 Members

        /// <summary>
        /// CNPJ ou CPF do remetente/destinatário
        /// </summary>
        public string CPFCNPJ { get; set; }

        /// <summary>
        /// Modelo do documento fiscal, 2 caracteres
        /// </summary>
        public string Modelo { get; set; }

        /// <summary>
        /// Série do documento fiscal, 3 caracteres
        /// </summary>
        public string Serie { get; set; }

        /// <summary>
        /// Número do documento fiscal
        /// </summary>
        public string Numero { get; set; }

        /// <summary>
        /// Código fiscal de operação e prestação, 4 caracteres
        /// </summary>
        public string Cfop { get; set; }

        /// <summary>
        /// Código da situação tributária, 3 caracteres
        /// </summary>
        public string CST { get; set; }

        /// <summary>
        /// Número de ordem do item na nota fiscal
        /// </summary>
        public string NumeroItem { get; set; }

        /// <summary>
        /// Código do produto ou serviço do informante
        /// </summary>
        public string Codigo { get; set; }

        /// <summary>
        /// Descrição do produto
        /// </summary>
        public string Descricao { get; set; }

        /// <summary>
        /// Quantidade do produto, 3 casas decimais
        /// </summary>
        public decimal Quantidade { get; set; }

        /// <summary>
        /// Valor bruto do produto (quantidade x valor unitário)
        /// </summary>
        public decimal Valor { get; set; }

        /// <summary>
        /// Valor do desconto concedido no item ou da despesa acessória
        /// </summary>
        public decimal ValorDescontoDespesa { get; set; }

        /// <summary>
        /// Base de cálculo do ICMS
        /// </summary>
        public decimal BasedeCalculo { get; set; }

        /// <summary>
        /// Base de cálculo do ICMS de retenção na substituição tributária
        /// </summary>
        public decimal BaseST { get; set; }

        /// <summary>
        /// Valor do IPI
        /// </summary>
        public decimal ValorIpi { get; set; }

        /// <summary>
        /// Alíquota utilizada no cálculo do ICMS
        /// </summary>
        public decimal Aliquota { get; set; }

        #endregion
    }
}
