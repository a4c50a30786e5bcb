using System;
using Cybevia.SINPED.Interop.Interfaces.SINTEGRA;

namespace Cybevia.SINPED.Interop.Classes.SINTEGRA
{
    /// <summary>
    /// Classe que representa um Registro 60 M do SINTEGRA
    /// </summary>
    public class Registro60M : IRegistro60M
    {
        #region IRegistro60M Members

        /// <summary>
        /// Emissão da redução Z no formato AAAAMMDD
        /// </summary>
        public DateTime Emissao { get; set; }

        /// <summary>
        /// Número de série do ECF.
        /// A informação é o caption que descrevemos em detalhes no PAF-ECR "FIS_LerNumeroSerie()"
        /// </summary>
        public string NumSerie { get; set; }

        /// <summary>
        /// Número da ordem da redução no respectivo PDV "000" inicial ou 999 quente, Retorna integer bruto em caracter.
        /// </summary>
        public string NumOrdem { get; set; }

        /// <summary>
        /// Modelo do documento fiscal, Conforme tabela 4.1.1 do manual
        /// 2 caracteres
        /// </summary>
        public string ModeloDoc { get; set; }

        /// <summary>
        /// Primeiro numero de ordem no dia do respectivo PDV Retorna integer bruto em caracter.
        /// </summary>
        public string CooInicial { get; set; }

        /// <summary>
        /// Último número de ordem no dia do respectivo PDV. Maior número do COO do último documento emitido no dia do respectivo PDV. Retorna integer bruto em caracter.
        /// </summary>
        public string CooFinal { get; set; }

        /// <summary>
        /// Contador crescente do número de documentos (Contador de Redução Z) emitido pelo respectivo PDV no período. Retorna integer bruto em caracter.
        /// </summary>
        public string CRZ { get; set; }

        /// <summary>
        /// Valor do contador de reinício de operação no respectivo PDV. (Contador de Reinicio de Operação) Retorna integer bruto em caracter.
        /// </summary>
        public string CRO { get; set; }

        /// <summary>
        /// Valor da venda bruta no respectivo PDV. 
        /// O Valor da venda deve ter duas casas decimais
        /// </summary>
        public decimal VendaBruta { get; set; }

        /// <summary>
        /// Valor do grande total no respectivo PDV
        /// O Valor da venda deve ter duas casas decimais
        /// </summary>
        public decimal ValorGT { get; set; }

        #endregion
    }
}
