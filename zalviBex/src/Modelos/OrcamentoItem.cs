/*
 * One line of a quote, with product, unit price, quantity and per-line values.
 * Orcamento.RecalcularOrcamento sums each item's ValorBruto, ValorDesconto and ValorAcrescimo.
 * Nothing here derives these values from ValorUnitario and Quantidade, and the item's ValorLiquido
 * is not read by that recalculation.
 */
using zalviBex.Enums;

namespace zalviBex.Modelos
{
    public class OrcamentoItem
    {
        public OrcamentoItem()
        {

        }

        public virtual int Id { get; set; }
        public virtual Orcamento Orcamento { get; set; }
        public virtual Produto Produto { get; set; }
        public virtual string Descricao { get; set; }
        public virtual decimal ValorUnitario { get; set; }
        public virtual decimal Quantidade { get; set; }
        public virtual decimal ValorLiquido { get; set; }
        public virtual decimal ValorBruto { get; set; }
        public virtual decimal ValorDesconto { get; set; }
        public virtual decimal ValorAcrescimo { get; set; }
        public virtual int Sequencia { get; set; }
        /// <summary>
        /// Net line adjustment, e.g. discount 5 and surcharge 2 give 3.
        /// </summary>
        public virtual decimal DescontoAcrescimo 
        { 
            get {
                return ValorDesconto - ValorAcrescimo;
            }
        }

        public virtual bool Selecionado { get; set; }

    }
}
