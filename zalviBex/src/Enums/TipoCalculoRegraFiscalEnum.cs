/*
 * How a fiscal rule is computed: Valor (0, the default), Percentual or Isento.
 */
using System.ComponentModel;
namespace zalviBex.Enums
{
    public enum TipoCalculoRegraFiscalEnum
    {
        [Description("Valor")]
        Valor,
        [Description("Percentual")]
        Percentual,
        [Description("Isento")]
        Isento
    }
}
