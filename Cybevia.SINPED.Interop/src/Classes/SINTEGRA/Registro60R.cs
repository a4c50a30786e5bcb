using Cybevia.SINPED.Interop.Interfaces.SINTEGRA;

namespace Cybevia.SINPED.Interop.Classes.SINTEGRA
{
    /// <summary>
    /// Classe que representa o registro 60 R
    /// </summary>
    public class Registro60R : IRegistro60R
    {
        #region IRegistro60R Members

        /// <summary>
        /// Alíquota do ICMS
        /// </summary>
        public string Aliquota { get; set; }

        /// <summary>
        /// Valor da base de cálculo, no final do período, para efeito de ICMS por ST, de mercadoria sujeita ao regime de substituição tributária, adquirida a outro contribuinte. 
        /// Prenchimento obrigatório para estabelecimentos usuários de ECF.
        /// </summary>
        public decimal BaseDeCalculo { get; set; }

        /// <summary>
        /// Código do produto ou serviço
        /// </summary>
        public string Codigo { get; set; }

        /// <summary>
        /// Mês e ano do movimento
        /// </summary>
        public string MesAno { get; set; }

        /// <summary>
        /// Quantidade acumulada no mês.
        /// </summary>
        public decimal Qtd { get; set; }

        /// <summary>
        /// Valor do movimento
        /// </summary>
        public decimal Valor { get; set; }

        #endregion
    }
}
