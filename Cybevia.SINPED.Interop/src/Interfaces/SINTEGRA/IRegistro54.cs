/*
 * Carries CPFCNPJ, Modelo, Serie, Numero and Cfop like IRegistro50 but holds no reference to an
 * IRegistro50, so these shared fields are its only tie to a document record.
 */
namespace Cybevia.SINPED.Interop.Interfaces.SINTEGRA
{
    public interface IRegistro54
    {
        string CPFCNPJ { get; set; }

        string Modelo { get; set; }

        string Serie { get; set; }

        string Numero { get; set; }

        string Cfop { get; set; }

        string CST { get; set; }

        /// <summary>
        /// NumeroItem is text, so "10" sorts before "2" if sorted as-is.
        /// </summary>
        string NumeroItem { get; set; }

        string Codigo { get; set; }

        string Descricao { get; set; }

        decimal Quantidade { get; set; }

        decimal Valor { get; set; }

        decimal ValorDescontoDespesa { get; set; }

        decimal BasedeCalculo { get; set; }

        decimal BaseST { get; set; }

        decimal ValorIpi { get; set; }

        decimal Aliquota { get; set; }
    }
}
