/*
 * Payment kinds with display labels: Dinheiro (0), Cartao (1), Prazo (2) and Outros (3), numbered
 * in declaration order.
 */
using System.ComponentModel;
namespace zalviBex.Enums
{
    public enum TipoPagamentoEnum
    {
        [Description("Dinheiro")]
        Dinheiro,
        [Description("Cart\x00e3o")]
        Cartao,
        [Description("Prazo")]
        Prazo,
        [Description("Outros")]
        Outros
    }
}
