/*
 * Sale states: Aberto (0, the default), Finalizada (1) or Cancelada (2).
 */
using System.ComponentModel;
namespace zalviBex.Enums
{
    public enum StatusVendaEnum
    {
        [Description("Aberto")]
        Aberto,
        [Description("Finalizada")]
        Finalizada,
        [Description("Cancelada")]
        Cancelada
    }
}
