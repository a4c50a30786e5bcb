/*
 * Implements IEmissor without driving any device: every operation reports success at once, and
 * card change is capped at zero. The sale passed to IniciarVenda is kept, and FinalizarVenda
 * brings the form from frmCaixa.Instancia back to the front.
 */
using System.Windows.Forms;
using zalviBex.Modelos;

namespace zalviBex.Emissor
{
    public class EmissorTestes : IEmissor
    {
        /// <summary>
        /// Null until IniciarVenda stores the sale it receives; later calls overwrite it.
        /// </summary>
        private Venda _venda = null;

        public EmissorTestes()
        {

        }

        public bool PermitirTrocoCartao
        {
            get
            {
                // No setting allows change on a card payment, so the test device never does.
                return false;
            }
        }

        public decimal ValorMaximoTrocoCartao
        {
            get
            {
                // A zero cap agrees with PermitirTrocoCartao returning false.
                return decimal.Zero;
            }
        }

        public bool IniciarVenda(Venda venda, Correntista cliente = null)
        {
            this._venda = venda;
            return true;
        }

        public bool VenderItem(VendaItem item)
        {
            return true;
        }

        public bool Subtotalizar(decimal desconto = 0, decimal acrescimo = 0)
        {
            return true;
        }

        public bool EfetuarPagamento(decimal valorPagamento, string codigoFormaPagamento = "")
        {
            return true;
        }

        public bool FinalizarVenda(string numeroDAV = "", string numeroPV = "")
        {
            // Focus returns to the cashier form before success is reported.
            frmCaixa.Instancia.Activate();

            return true;
        }

        public bool InicializarEquipamento()
        {
            return true;
        }

        public bool CancelarItem(VendaItem item)
        {
            return true;
        }

        public bool CancelarVenda()
        {
            return true;
        }

        /// <summary>
        /// The sale argument is ignored, so null and non-null give the same result.
        /// </summary>
        public bool CancelarUltimaVenda(Venda venda = null)
        {
            return true;
        }

        public bool ImprimirVendaPrazo()
        {
            return true;
        }
    }
}
