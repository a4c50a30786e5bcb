using System;
using Cybevia.SINPED.Interop.Interfaces.SINTEGRA;

namespace Cybevia.SINPED.Interop.Classes.SINTEGRA
{
    /// <summary>
    /// Classe que representa o registro 60A do arquivo SINTEGRA
    /// </summary>
    public class Registro60A : IRegistro60A
    {
        #region IRegistro60A Members

        /// <summary>
        /// Data de emissão da Nota Fiscal no formato "AAAAMMDD"
        /// </summary>
        public DateTime Emissao { get; set; }
        /// <summary>
        /// Número de série do ECF 
        /// A informação é o caption que descrevemos em detalhes no PAF-ECR "FIS_LerNumeroSerie()" 
        /// </summary>
        public string NumSerie { get; set; }
        /// <summary>
        /// Subtotalizador parcial da tributação.
        /// O subtotalizador parcial deve ser antecedido da letra “S” ou “Ss”, no caso de tributação pelo Substituição Tributária.
        /// Ou Sn Não Incidência ou n Isento. Obs. alíquota e base de cálculo zerada.
        /// </summary>
        public string StAliquota { get; set; }
        /// <summary>
        /// Valor acumulado no respectivo subtotalizador parcial da tributação.
        /// O valor acumulado no subtotalizador deve ter duas casas decimais
        /// </summary>
        public decimal Valor { get; set; }

        #endregion
    }
}
