/*
 * Choices for an item: Permitir, Alertar or Bloquear. Permitir is 0, so it is the default value.
 */
using System.ComponentModel;
namespace zalviBex.Enums
{
    public enum AcaoItemIBPTEnum
    {
        [Description("Permitir")]
        Permitir,
        [Description("Alertar")]
        Alertar,
        [Description("Bloquear")]
        Bloquear
    }
}
