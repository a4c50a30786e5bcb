using System;
using Cybevia.SINPED.Interop.Interfaces.SINTEGRA;

namespace Cybevia.SINPED.Interop.Classes.SINTEGRA
{
    /// <summary>
    /// Classe que representa o registro 60 D
    /// </summary>
    public class Registro60D : IRegistro60D
    {
        #region IRegistro60D Members

        /// <summary>
        /// Data no formato AAAAMMDD
        /// </summary>
        public DateTime Emissao { get; set; }

        /// <summary>
        /// Número de Série
        /// </summary>
        public string NumSerie { get; set; }

        /// <summary>
        /// Código
        /// </summary>
        public string Codigo { get; set; }

        /// <summary>
        /// Quantidade
        /// </summary>
        public decimal Quantidade { get; set; }

        /// <summary>
        /// Valor
        /// </summary>
        public decimal Valor { get; set; }

        /// <summary>
        /// Base De Cálculo
        /// </summary>
        public decimal BaseDeCalculo { get; set; }

        /// <summary>
        /// Subtotalizador parcial da tributação.
        /// O subtotalizador parcial deve ser antecedido da letra “S” ou “Ss”, no caso de tributação pelo Substituição Tributária.
        /// Ou Sn Não Incidência ou n Isento. Obs. alíquota e base de cálculo zerada.
        /// </summary>
        public string StAliquota { get; set; }

        /// <summary>
        /// Valor do ICMS
        /// </summary>
        public decimal ValorIcms { get; set; }

        #endregion
    }
}
