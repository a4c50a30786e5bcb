/*
 * Scale models. Nenhum is 0, so an unset field of this type reads Nenhum.
 */
using System.ComponentModel;
namespace zalviBex.Enums
{
    public enum ModeloBalancaEnum
    {
        [Description("Nenhum")]
        Nenhum,
        [Description("Toledo")]
        Toledo,
        [Description("Filizola")]
        Filizola
    }
}
