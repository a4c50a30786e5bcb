/*
 * Holds a quote's header data: client, totals, status, and its lists of items and payments. Only
 * Items is created in the constructor. RecalcularOrcamento rebuilds the product total, gross
 * value, item-level adjustments and net value from Items. It keeps the header-level ValorDesconto
 * and ValorAcrescimo as they were set, so they must be assigned before the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using zalviBex.Enums;

namespace zalviBex.Modelos
{
    public class Orcamento
    {

        public Orcamento()
        {
            Items = new List<OrcamentoItem>();
        }

        public virtual int Id { get; set; }
        public virtual Correntista Cliente { get; set; }
        public virtual string NomeCliente { get; set; }
        public virtual string CNPJ_CPF { get; set; }
        public virtual string Numero { get; set; }
        public virtual decimal ValorBruto { get; set; }
        public virtual decimal ValorLiquido { get; set; }
        public virtual decimal ValorDesconto { get; set; }
        public virtual decimal ValorAcrescimo { get; set; }
        public virtual decimal AcrescimoItens { get; set; }
        public virtual decimal DescontoItens { get; set; }
        public virtual string TipoOrcamento { get; set; }
        public virtual bool Impresso { get; set; }
        public virtual DateTime DataEmissao { get; set; }
        public virtual StatusOrcamentoEnum Status { get; set; }

        public virtual decimal TotalProdutos { get; set; }
        public virtual decimal TotalServicos { get; set; }
        public virtual decimal PercentualAcrescimo { get; set; }
        public virtual decimal PercentualDesconto { get; set; }
        /// <summary>
        /// Net percentage adjustment: positive when the discount percentage is larger than the
        /// surcharge, e.g. 10 - 3 = 7.
        /// </summary>
        public virtual decimal DescontoAcrescimo
        {
            get { return PercentualDesconto - PercentualAcrescimo; }
        }

        /// <summary>
        /// DescontoItens is only up to date after RecalcularOrcamento has run.
        /// </summary>
        public virtual decimal TotalDesconto
        {
            get { return ValorDesconto + DescontoItens; }
        }

        public virtual decimal TotalAcrescimo
        {
            get { return ValorAcrescimo + AcrescimoItens; }
        }


        public virtual IList<OrcamentoItem> Items { get; set; }
        public virtual IList<OrcamentoPagamento> Pagamentos { get; set; }
        public virtual bool Selecionado { get; set; }

        /// <summary>
        /// Empty Items sums to 0, leaving ValorLiquido = -(ValorDesconto - ValorAcrescimo).
        /// TotalServicos is not touched.
        /// </summary>
        public virtual void RecalcularOrcamento()
        {
            TotalProdutos = Items.Sum(i => i.ValorBruto);
            ValorBruto = Items.Sum(i => i.ValorBruto);
            DescontoItens = Items.Sum(i => i.ValorDesconto);
            AcrescimoItens = Items.Sum(i => i.ValorAcrescimo);
            // Example: items with gross values 100 and 50, item discounts 10 and surcharges 4 give
            // 150 - (10 - 4) = 144. Header discount 5 and surcharge 2 then give 144 - 3 = 141.
            ValorLiquido = ValorBruto - (DescontoItens - AcrescimoItens);
            ValorLiquido = ValorLiquido - (ValorDesconto - ValorAcrescimo);
        }

    }
}
