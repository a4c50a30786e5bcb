/*
 * Marks an adjustment as Desconto (0) or Acrescimo (1), each with a display label.
 */
using System.ComponentModel;
namespace zalviBex.Enums
{
    public enum DescontoAcrescimoEnum
    {
        [Description("Desconto")]
        Desconto,
        [Description("Acr\x00e9scimo")]
        Acrescimo
    }
}
