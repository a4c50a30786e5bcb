/*
 * Invoice states with display labels. Aguardando is 0 and therefore the default, Enviada is 1,
 * Erro is 5 and Inutilizada is 6, numbered in declaration order.
 */
using System.ComponentModel;
namespace zalviBex.Enums
{
    public enum StatusNotaFiscalEnum
    {
        [Description("Aguardando")]
        Aguardando,
        [Description("Enviada")]
        Enviada,
        [Description("Cancelada")]
        Cancelada,
        [Description("Denegada")]
        Denegada,
        [Description("Conting\x00eancia")]
        Contingencia,
        [Description("Erro")]
        Erro,
        [Description("Inutilizada")]
        Inutilizada
    }
}
