/*
 * Person type: Fisica (0, the default) or Juridica (1), with display labels.
 */
using System.ComponentModel;
namespace zalviBex.Enums
{
    public enum TipoPessoaEnum
    {
        [Description("Pessoa F\x00edsica")]
        Fisica,
        [Description("Pessoa Jur\x00eddica")]
        Juridica
    }
}
