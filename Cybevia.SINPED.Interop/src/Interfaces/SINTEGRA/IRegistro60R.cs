/*
 * Entry keyed by Codigo and Aliquota whose period is the MesAno string rather than a DateTime,
 * with decimal Qtd, Valor and BaseDeCalculo.
 */
namespace Cybevia.SINPED.Interop.Interfaces.SINTEGRA
{
    public interface IRegistro60R
    {
        string Aliquota { get; set; }

        decimal BaseDeCalculo { get; set; }

        string Codigo { get; set; }

        string MesAno { get; set; }

        decimal Qtd { get; set; }

        decimal Valor { get; set; }
    }
}
