/*
 * One payment installment of a quote, linked to its Orcamento and a Titulo, with amount, due date
 * and installment label.
 */
using System;
using zalviBex.Enums;

namespace zalviBex.Modelos
{
    public class OrcamentoPagamento
    {
        public OrcamentoPagamento()
        {

        }

        public virtual int Id { get; set; }
        public virtual Orcamento Orcamento { get; set; }
        public virtual Titulo Titulo { get; set; }
        public virtual decimal ValorPago { get; set; }
        public virtual DateTime DataVencimento { get; set; }
        public virtual string Parcela { get; set; }
    }
}
