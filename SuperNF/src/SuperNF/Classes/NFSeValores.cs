/*
 * Plain settable bag of service-invoice amounts implementing INFSeValores. Nothing is calculated
 * here, so BaseCalculo, Iss and ValorLiquido hold whatever the caller sets.
 */
using SuperNF.Interfaces.NFSe;

namespace SuperNF.Classes
{
    public class NFSeValores : INFSeValores
    {
        public double Servicos { get; set; }
        public double Deducoes { get; set; }
        public double Pis { get; set; }
        public double Cofins { get; set; }
        public double Inss { get; set; }
        public double Ir { get; set; }
        public double Csll { get; set; }
        /// <summary>
        /// The only non-numeric value is this retained-ISS flag, a string; its amount sits
        /// separately in ValorIssRetido.
        /// </summary>
        public string IssRetido { get; set; }
        public double ValorIssRetido { get; set; }
        public double OutrasRetencoes { get; set; }
        public double DescontoIncondicionado { get; set; }
        public double DescontoCondicionado { get; set; }
        public double BaseCalculo { get; set; }
        public double Aliquota { get; set; }
        public double Iss { get; set; }
        public double ValorLiquido { get; set; }

        /// <summary>
        /// Leaves every double at 0 and IssRetido null.
        /// </summary>
        public NFSeValores()
        {
                
        }
    }
}
