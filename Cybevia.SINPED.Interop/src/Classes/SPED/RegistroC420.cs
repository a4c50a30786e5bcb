using Cybevia.SINPED.Interop.Interfaces.SPED;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// Totalizador parcial da redução Z (registro C420).
    /// </summary>
    public class RegistroC420 : IRegistroC420
    {
        #region IRegistroC420 Members

        /// <summary>
        /// Código do totalizador, conforme a Tabela 4.4.6
        /// </summary>
        public string COD_TOT_PAR { get; set; }

        /// <summary>
        /// Valor acumulado no totalizador, relativo à respectiva redução Z
        /// </summary>
        public decimal VLR_ACUM_TOT { get; set; }

        /// <summary>
        /// Número do totalizador quando ocorrer mais de uma situação com a mesma carga tributária efetiva
        /// </summary>
        public int NR_TOT { get; set; }

        /// <summary>
        /// Descrição da situação tributária relativa ao totalizador parcial
        /// </summary>
        public string DESCR_NR_TOT { get; set; }

        #endregion
    }
}
