using System;
using Cybevia.SINPED.Interop.Interfaces.SINTEGRA;

namespace Cybevia.SINPED.Interop.Classes.SINTEGRA
{
    /// <summary>
    /// Classe que representa o Registro 50 do SINTEGRA
    /// </summary>
    public class Registro50 : IRegistro50
    {
        #region IRegistro50 Members

        /// <summary>
        /// CPF: para pessoa física - CNPJ: para pessoa jurídica
        /// </summary>
        public string CPFCNPJ { get; set; }

        /// <summary>
        /// Inscrição estadual do emitente
        /// </summary>
        public string Inscricao { get; set; }

        /// <summary>
        /// Data de emissão do documento
        /// </summary>
        public DateTime DataDocumento { get; set; }

        /// <summary>
        /// Unidade da federação do destinatário da nota
        /// </summary>
        public string UF { get; set; }

        /// <summary>
        /// Modelo do documento fiscal conforme tabela 4.1.1
        /// 2 caracteres
        /// </summary>
        public string Modelo { get; set; }

        /// <summary>
        /// Série do documento fiscal
        /// 3 caracteres
        /// </summary>
        public string Serie { get; set; }

        /// <summary>
        /// Número do documento fiscal
        /// </summary>
        public string Numero { get; set; }

        /// <summary>
        /// Código fiscal de operações e prestações conforme tabela 4.2.2
        /// 4 caracteres
        /// </summary>
        public string Cfop { get; set; }

        /// <summary>
        /// Emitente do documento
        /// P = Próprio / T = Terceiros
        /// </summary>
        public string EmissorDocumento { get; set; }

        /// <summary>
        /// Valor contábil da nota
        /// 1 ou 2 casas decimais conforme o tipo do documento
        /// </summary>
        public decimal ValorContabil { get; set; }

        /// <summary>
        /// Base de cálculo do ICMS referente à nota 
        /// 1 ou 2 casas decimais conforme o tipo do documento
        /// </summary>
        public decimal BasedeCalculo { get; set; }

        /// <summary>
        /// Valor do ICMS referente à nota
        /// 1 ou 2 casas decimais conforme o tipo do documento
        /// </summary>
        public decimal Icms { get; set; }

        /// <summary>
        /// Valor das isentas até o fechamento da nota
        /// 1 ou 2 casas decimais conforme o tipo do documento
        /// </summary>
        public decimal Isentas { get; set; }

        /// <summary>
        /// Valor referente as outras tributações
        /// 1 ou 2 casas decimais conforme o tipo do documento
        /// </summary>
        public decimal Outras { get; set; }

        /// <summary>
        /// Aliquota utilizada na operação para calculo de ICMS
        /// </summary>
        public decimal Aliquota { get; set; }

        /// <summary>
        /// Situação da nota fiscal (T<Nota Normal> / C|E<Nota Cancelada>)
        /// </summary>
        public string Situacao { get; set; }

        #endregion
    }
}
