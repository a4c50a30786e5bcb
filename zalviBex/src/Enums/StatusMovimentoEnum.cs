/*
 * Movement state: Aberto (0, the default) or Fechado (1).
 */
using System.ComponentModel;
namespace zalviBex.Enums
{
    public enum StatusMovimentoEnum
    {
        [Description("Aberto")]
        Aberto,
        [Description("Fechado")]
        Fechado
    }
}
