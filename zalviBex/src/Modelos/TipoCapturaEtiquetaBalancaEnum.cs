/*
 * Scale label capture reads either Valor (0, the default) or Peso (1).
 */
using System.ComponentModel;
namespace zalviBex.Modelos
{
    public enum TipoCapturaEtiquetaBalancaEnum
    {
        [Description("Valor")]
        Valor,
        [Description("Peso")]
        Peso
    }
}
