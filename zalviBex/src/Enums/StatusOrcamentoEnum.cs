/*
 * Quote states, Aberto (0) through Confirmado, Finalizado and Faturado, plus Cancelado (4), each
 * with a display label.
 */
using System.ComponentModel;
namespace zalviBex.Enums
{
    public enum StatusOrcamentoEnum
    {
        [Description("Aberto")]
        Aberto,
        [Description("Confirmado")]
        Confirmado,
        [Description("Finalizado")]
        Finalizado,
        [Description("Faturado")]
        Faturado,
        [Description("Cancelado")]
        Cancelado
    }
}
