/*
 * Contract for a device that issues a sale: start it, sell or cancel items, subtotal with discount
 * and surcharge, pay, and finalize or cancel. Each method reports success as a bool. Two
 * properties tell whether card change is allowed and its maximum.
 */
using zalviBex.Modelos;
namespace zalviBex
{
    public interface IEmissor
    {
        bool IniciarVenda(Venda venda, Correntista cliente = null);
        bool VenderItem(VendaItem item);
        bool Subtotalizar(decimal desconto = 0m, decimal acrescimo = 0m);
        bool EfetuarPagamento(decimal valorPagamento, string codigoFormaPagamento = "");
        bool FinalizarVenda(string numeroDAV = "", string numeroPV = "");
        bool InicializarEquipamento();
        bool CancelarItem(VendaItem item);
        bool CancelarVenda();
        bool CancelarUltimaVenda(Venda venda = null);
        bool ImprimirVendaPrazo();
        bool PermitirTrocoCartao { get; }
        decimal ValorMaximoTrocoCartao { get; }
    }
}
