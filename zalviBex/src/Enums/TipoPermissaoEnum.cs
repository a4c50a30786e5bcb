/*
 * Permission kinds Acessar, Alterar, Incluir, Excluir and Liberar, numbered 0 to 4 in that order.
 * Reordering them changes each member's number.
 */
using System.ComponentModel;
namespace zalviBex.Enums
{
    public enum TipoPermissaoEnum
    {
        [Description("Acessar")]
        Acessar,
        [Description("Alterar")]
        Alterar,
        [Description("Incluir")]
        Incluir,
        [Description("Excluir")]
        Excluir,
        [Description("Liberar")]
        Liberar
    }
}
