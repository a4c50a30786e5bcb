/*
 * Point-of-sale state: Livre (0, the default) or Venda (1).
 */
using System.ComponentModel;
namespace zalviBex.Enums
{
    public enum StatusPDVEnum
    {
        [Description("Livre")]
        Livre,
        [Description("Venda")]
        Venda
    }
}
