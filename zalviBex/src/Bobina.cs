/*
 * Keeps the running printout of a sale as a list of text lines sized to a column width, appending
 * header, item and cancellation lines and clearing them between sales. Each method that changes
 * the list ends by raising OnAtualizarBobina, which hands every subscriber a fresh array copy of
 * all lines so far, not just the new ones. Colunas is set in the constructor and drives the
 * padding of headers, separators and item descriptions. Lines are only appended in call order, so
 * calling IniciarVenda before selling items is what puts the header above them.
 */
using zalviBex.Modelos;
using Singletons;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;

namespace zalviBex
{
    /// <summary>
    /// Contém todo o histórico dos itens lançados em um ECF.
    /// </summary>
    public class Bobina
    {
        public delegate void AtualizarBobinaHandler(object sender, EventArgs e, string[] conteudoBobina);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Int32 colunas;

        /// <summary>
        /// Lines in print order; the code only appends to or clears this list, never edits a line
        /// in place.
        /// </summary>
        private List<string> bobina = new List<string>();

        /// <summary>
        /// Indica o número de colunas.
        /// </summary>
        public Int32 Colunas
        {
            get { return colunas; }
            set { colunas = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AtualizarBobinaHandler onAtualizarVenda;

        /// <summary>
        /// Evento executado toda vez que uma venda é atualizada.
        /// </summary>
        public event AtualizarBobinaHandler OnAtualizarBobina
        {
            // Delegate.Combine treats a null field as empty, so the first subscriber becomes the
            // whole invocation list, and Remove yields null once the last one leaves.
            add { onAtualizarVenda = (AtualizarBobinaHandler)Delegate.Combine(onAtualizarVenda, value); }
            remove { onAtualizarVenda = (AtualizarBobinaHandler)Delegate.Remove(onAtualizarVenda, value); }
        }

        /// <summary>
        /// Método que "dispara" o evento AtualizarBobina.
        /// </summary>
        public void OnAtualizarBobinaHandler()
        {
            // The field is null while nobody is subscribed, so invoking it without this check
            // would throw NullReferenceException.
            if (onAtualizarVenda != null)
                onAtualizarVenda(this, EventArgs.Empty, bobina.ToArray());
        }

		public Bobina()
		{
			// Sets the width used by every later padding call; changing Colunas afterwards affects
			// only lines appended from then on.
			Colunas = ArrayIndexHelper.GetArrayIndex(16248);
		}

        #region Métodos

        /// <summary>
        /// Inicio de uma venda (Adiciona o cabeçalho)
        /// </summary>
        public void IniciarVenda()
        {
            string linha = "";

            bobina.Add(Separador());
            linha = AppInfo.Configuracao.NomeFantasia.PadRoundPlus(Colunas);

            bobina.Add(linha);
            // Removes three looked-up substrings from CNPJ_CPF and parses the rest as Int64;
            // Convert.ToInt64 throws FormatException if nothing or anything non-numeric remains,
            // and OverflowException if the number is too large, before this line is added.
            bobina.Add(string.Format(StringTable.LookupName(33293), Convert.ToInt64(AppInfo.Configuracao.CNPJ_CPF.Replace(StringTable.LookupName(2830), "").Replace(StringTable.LookupName(2833), "").Replace(StringTable.LookupName(2836), ""))).PadRoundPlus(Colunas));
            bobina.Add(Separador());
            bobina.Add(StringTable.LookupName(33312));
            bobina.Add(StringTable.LookupName(33371));
            bobina.Add(Separador());

            OnAtualizarBobinaHandler();
        }

        /// <summary>
        /// Inclui um item vendido na bobina do caixa.
        /// </summary>
        /// <param name="item"></param>
        public void VenderItem(VendaItem item)
        {
            string formatoLinha1 = StringTable.LookupName(33464);
            string l1, l2;

            string numero = item.Sequencia.ToString().PadLeft(ArrayIndexHelper.GetArrayIndex(16164), (char)ArrayIndexHelper.GetArrayIndex(16168));
            string codigo;
            // Uses the reference code when the product's barcode is null or empty.
            if (string.IsNullOrEmpty(item.Produto.CodigoBarra))
                codigo = Convert.ToString(item.Produto.CodigoReferencia);
            else
                codigo = item.Produto.CodigoBarra;

            // Pads the description to Colunas minus a fixed offset so the line spans the receipt
            // width next to the number and code columns.
            l1 = string.Format(formatoLinha1, numero, codigo.PadRight(ArrayIndexHelper.GetArrayIndex(16172)), Convert.ToString(item.Descricao).PadRight(Colunas - ArrayIndexHelper.GetArrayIndex(16176)));

            string formatoLinha2 = StringTable.LookupName(33489);
            object[] valores = new object[ArrayIndexHelper.GetArrayIndex(16180)];
            valores[ArrayIndexHelper.GetArrayIndex(16184)] = item.Quantidade.ToString().PadLeft(ArrayIndexHelper.GetArrayIndex(16188), (char)ArrayIndexHelper.GetArrayIndex(16192));
            valores[ArrayIndexHelper.GetArrayIndex(16196)] = StringTable.LookupName(1547);
            // The unit price is padded on the right while the total is padded on the left, so
            // totals line up at the right edge.
            valores[ArrayIndexHelper.GetArrayIndex(16200)] = item.ValorUnitario.ToString(StringTable.LookupName(7380)).PadRight(ArrayIndexHelper.GetArrayIndex(16204));
            valores[ArrayIndexHelper.GetArrayIndex(16208)] = item.ValorTotal.ToString(StringTable.LookupName(7380)).PadLeft(ArrayIndexHelper.GetArrayIndex(16212));
            l2 = string.Format(formatoLinha2, valores);

            // The description line goes above the quantity and value line.
            bobina.Add(l1);
            bobina.Add(l2);

            OnAtualizarBobinaHandler();
        }

        public void CancelarItem(VendaItem vendaItem)
        {
            string formato = StringTable.LookupName(33587);
            string numero = vendaItem.Sequencia.ToString().PadLeft(ArrayIndexHelper.GetArrayIndex(16220), (char)ArrayIndexHelper.GetArrayIndex(16224));
            // Negated so a cancelled item shows as a deduction; a total of 12.50 becomes -12.50
            // before formatting.
            decimal valor = vendaItem.ValorTotal * -1;
            bobina.Add(string.Format(formato, numero, valor.ToString(StringTable.LookupName(7380)).PadLeft(ArrayIndexHelper.GetArrayIndex(16228), (char)ArrayIndexHelper.GetArrayIndex(16232))));
            OnAtualizarBobinaHandler();
        }

        private String Separador()
        {
	        // A separator is Colunas plus a fixed offset wide, made by padding an empty string
	        // with one repeated character.
	        return "".PadLeft(Colunas + ArrayIndexHelper.GetArrayIndex(16240), (char)ArrayIndexHelper.GetArrayIndex(16244));
        }

        /// <summary>
        /// Limpa os itens de uma venda.
        /// </summary>
        public void LimparBobina()
        {
            bobina.Clear();
            // Notifying after the clear hands subscribers an empty array, so any display of the
            // roll empties too.
            OnAtualizarBobinaHandler();
        }

        #endregion
    }
}
