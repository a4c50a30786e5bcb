/*
 * Holds one line of a sale as plain state: its position, the sale and product it belongs to,
 * quantity and prices, discounts and surcharges, and per-item tax bases, amounts, rates and codes.
 * Every value is stored exactly as set, and no property computes, rounds or checks anything, so
 * totals and taxes must be worked out by whoever fills the item. Each member is virtual, which
 * lets NHibernate, whose session type Clone takes, build proxy subclasses of it. Clone gives a
 * shallow copy that keeps the same Venda and Produto objects.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
namespace zalviBex.Modelos
{
    public class VendaItem
    {
        /// <summary>
        /// Backing fields are hidden from the debugger's variable windows, so each value appears
        /// once, under its property, rather than twice. Until set they hold their type defaults: 0
        /// for int and decimal, null for strings and references, false for bool and
        /// DateTime.MinValue for the date.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int sequencia;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string descricao;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Venda venda;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Produto produto;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal quantidade;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valorUnitario;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valorTotal;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool cancelado;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valorDesconto;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valorAcrescimo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal totalDesconto;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal totalAcrescimo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal baseICMS;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal baseICMSST;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valorICMS;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valorICMSST;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal aliquotaICMS;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal basePIS;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valorPIS;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valorPISST;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal aliquotaPIS;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal baseCOFINS;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valorCOFINS;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valorCOFINSST;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal aliquotaCOFINS;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string cstIPI;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string cstPIS;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string cstCOFINS;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string cstCSOSN;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string cfop;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valorTributos;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valorBruto;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valorLiquido;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string numeroSerieECF;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime dataVenda;
        /// <summary>
        /// A new item starts with every field at its default, so Id is 0 and Venda, Produto and all
        /// strings are null until the setters assign them.
        /// </summary>
        public VendaItem()
        {
        }
        /// <summary>
        /// Id is a plain int with no guard against zero, negatives or duplicates.
        /// </summary>
        public virtual int Id
        {
            // DebuggerNonUserCode makes the debugger step over these accessor bodies rather than
            // into them; the same attribute sits on every getter and setter below.
            [DebuggerNonUserCode]
            get
            {
                return id;
            }
            [DebuggerNonUserCode]
            set
            {
                id = value;
            }
        }
        /// <summary>
        /// Sequencia is stored as given, and nothing here keeps the numbers unique or contiguous
        /// within a sale.
        /// </summary>
        public virtual int Sequencia
        {
            [DebuggerNonUserCode]
            get
            {
                return sequencia;
            }
            [DebuggerNonUserCode]
            set
            {
                sequencia = value;
            }
        }
        public virtual string Descricao
        {
            [DebuggerNonUserCode]
            get
            {
                return descricao;
            }
            [DebuggerNonUserCode]
            set
            {
                descricao = value;
            }
        }
        /// <summary>
        /// Venda holds a reference to another object. Assigning it does not add the item to any
        /// collection on the sale, and Clone copies the reference, not the sale.
        /// </summary>
        public virtual Venda Venda
        {
            [DebuggerNonUserCode]
            get
            {
                return venda;
            }
            [DebuggerNonUserCode]
            set
            {
                venda = value;
            }
        }
        /// <summary>
        /// Produto is a reference as well, so a change made to the product object is seen by every
        /// item that shares it, clones included.
        /// </summary>
        public virtual Produto Produto
        {
            [DebuggerNonUserCode]
            get
            {
                return produto;
            }
            [DebuggerNonUserCode]
            set
            {
                produto = value;
            }
        }
        /// <summary>
        /// Quantidade and ValorUnitario are decimals, so fractional quantities such as 1.5 are
        /// allowed and base-10 amounts like 0.10 are held exactly. Neither setter rejects zero or
        /// negative values.
        /// </summary>
        public virtual decimal Quantidade
        {
            [DebuggerNonUserCode]
            get
            {
                return quantidade;
            }
            [DebuggerNonUserCode]
            set
            {
                quantidade = value;
            }
        }
        public virtual decimal ValorUnitario
        {
            [DebuggerNonUserCode]
            get
            {
                return valorUnitario;
            }
            [DebuggerNonUserCode]
            set
            {
                valorUnitario = value;
            }
        }
        /// <summary>
        /// ValorTotal is not derived from Quantidade and ValorUnitario. With Quantidade 2 and
        /// ValorUnitario 3.50 it still returns whatever was last assigned, or 0 if nothing was, so
        /// the caller keeps the three in step.
        /// </summary>
        public virtual decimal ValorTotal
        {
            [DebuggerNonUserCode]
            get
            {
                return valorTotal;
            }
            [DebuggerNonUserCode]
            set
            {
                valorTotal = value;
            }
        }
        /// <summary>
        /// Cancelado is only a flag. Setting it leaves every amount on the item unchanged, so code
        /// that sums a sale must check it itself.
        /// </summary>
        public virtual bool Cancelado
        {
            [DebuggerNonUserCode]
            get
            {
                return cancelado;
            }
            [DebuggerNonUserCode]
            set
            {
                cancelado = value;
            }
        }
        /// <summary>
        /// ValorDesconto and ValorAcrescimo are stored apart from TotalDesconto and TotalAcrescimo
        /// below, and no property ties one pair to the other.
        /// </summary>
        public virtual decimal ValorDesconto
        {
            [DebuggerNonUserCode]
            get
            {
                return valorDesconto;
            }
            [DebuggerNonUserCode]
            set
            {
                valorDesconto = value;
            }
        }
        public virtual decimal ValorAcrescimo
        {
            [DebuggerNonUserCode]
            get
            {
                return valorAcrescimo;
            }
            [DebuggerNonUserCode]
            set
            {
                valorAcrescimo = value;
            }
        }
        /// <summary>
        /// Like every other amount, TotalDesconto and TotalAcrescimo accept any decimal, negatives
        /// included, without checks.
        /// </summary>
        public virtual decimal TotalDesconto
        {
            [DebuggerNonUserCode]
            get
            {
                return totalDesconto;
            }
            [DebuggerNonUserCode]
            set
            {
                totalDesconto = value;
            }
        }
        public virtual decimal TotalAcrescimo
        {
            [DebuggerNonUserCode]
            get
            {
                return totalAcrescimo;
            }
            [DebuggerNonUserCode]
            set
            {
                totalAcrescimo = value;
            }
        }
        /// <summary>
        /// Each tax group keeps its base, amount and rate in separate fields. Setting BaseICMS or
        /// AliquotaICMS does not update ValorICMS, so after a change to either, the amount keeps
        /// its old value until it is assigned again.
        /// </summary>
        public virtual decimal BaseICMS
        {
            [DebuggerNonUserCode]
            get
            {
                return baseICMS;
            }
            [DebuggerNonUserCode]
            set
            {
                baseICMS = value;
            }
        }
        /// <summary>
        /// ICMS ST has its own base and value fields but no rate field of its own in this class.
        /// </summary>
        public virtual decimal BaseICMSST
        {
            [DebuggerNonUserCode]
            get
            {
                return baseICMSST;
            }
            [DebuggerNonUserCode]
            set
            {
                baseICMSST = value;
            }
        }
        public virtual decimal ValorICMS
        {
            [DebuggerNonUserCode]
            get
            {
                return valorICMS;
            }
            [DebuggerNonUserCode]
            set
            {
                valorICMS = value;
            }
        }
        public virtual decimal ValorICMSST
        {
            [DebuggerNonUserCode]
            get
            {
                return valorICMSST;
            }
            [DebuggerNonUserCode]
            set
            {
                valorICMSST = value;
            }
        }
        public virtual decimal AliquotaICMS
        {
            [DebuggerNonUserCode]
            get
            {
                return aliquotaICMS;
            }
            [DebuggerNonUserCode]
            set
            {
                aliquotaICMS = value;
            }
        }
        /// <summary>
        /// PIS and COFINS follow one pattern: base, value, ST value and rate, with no base field
        /// for their ST values.
        /// </summary>
        public virtual decimal BasePIS
        {
            [DebuggerNonUserCode]
            get
            {
                return basePIS;
            }
            [DebuggerNonUserCode]
            set
            {
                basePIS = value;
            }
        }
        public virtual decimal ValorPIS
        {
            [DebuggerNonUserCode]
            get
            {
                return valorPIS;
            }
            [DebuggerNonUserCode]
            set
            {
                valorPIS = value;
            }
        }
        public virtual decimal ValorPISST
        {
            [DebuggerNonUserCode]
            get
            {
                return valorPISST;
            }
            [DebuggerNonUserCode]
            set
            {
                valorPISST = value;
            }
        }
        public virtual decimal AliquotaPIS
        {
            [DebuggerNonUserCode]
            get
            {
                return aliquotaPIS;
            }
            [DebuggerNonUserCode]
            set
            {
                aliquotaPIS = value;
            }
        }
        public virtual decimal BaseCOFINS
        {
            [DebuggerNonUserCode]
            get
            {
                return baseCOFINS;
            }
            [DebuggerNonUserCode]
            set
            {
                baseCOFINS = value;
            }
        }
        public virtual decimal ValorCOFINS
        {
            [DebuggerNonUserCode]
            get
            {
                return valorCOFINS;
            }
            [DebuggerNonUserCode]
            set
            {
                valorCOFINS = value;
            }
        }
        public virtual decimal ValorCOFINSST
        {
            [DebuggerNonUserCode]
            get
            {
                return valorCOFINSST;
            }
            [DebuggerNonUserCode]
            set
            {
                valorCOFINSST = value;
            }
        }
        public virtual decimal AliquotaCOFINS
        {
            [DebuggerNonUserCode]
            get
            {
                return aliquotaCOFINS;
            }
            [DebuggerNonUserCode]
            set
            {
                aliquotaCOFINS = value;
            }
        }
        /// <summary>
        /// Code fields are strings kept verbatim and null until set. No length or format check
        /// happens, so leading zeros survive only if the caller keeps them.
        /// </summary>
        public virtual string CST_IPI
        {
            [DebuggerNonUserCode]
            get
            {
                return cstIPI;
            }
            [DebuggerNonUserCode]
            set
            {
                cstIPI = value;
            }
        }
        public virtual string CST_PIS
        {
            [DebuggerNonUserCode]
            get
            {
                return cstPIS;
            }
            [DebuggerNonUserCode]
            set
            {
                cstPIS = value;
            }
        }
        public virtual string CST_COFINS
        {
            [DebuggerNonUserCode]
            get
            {
                return cstCOFINS;
            }
            [DebuggerNonUserCode]
            set
            {
                cstCOFINS = value;
            }
        }
        public virtual string CST_CSOSN
        {
            [DebuggerNonUserCode]
            get
            {
                return cstCSOSN;
            }
            [DebuggerNonUserCode]
            set
            {
                cstCSOSN = value;
            }
        }
        /// <summary>
        /// CFOP is likewise a string rather than a number, stored without validation.
        /// </summary>
        public virtual string CFOP
        {
            [DebuggerNonUserCode]
            get
            {
                return cfop;
            }
            [DebuggerNonUserCode]
            set
            {
                cfop = value;
            }
        }
        /// <summary>
        /// ValorTributos is one more stored decimal and is not summed here from the ICMS, PIS or
        /// COFINS values.
        /// </summary>
        public virtual decimal ValorTributos
        {
            [DebuggerNonUserCode]
            get
            {
                return valorTributos;
            }
            [DebuggerNonUserCode]
            set
            {
                valorTributos = value;
            }
        }
        /// <summary>
        /// ValorBruto and ValorLiquido are independent fields. Nothing subtracts discounts from the
        /// gross or adds surcharges to reach the net.
        /// </summary>
        public virtual decimal ValorBruto
        {
            [DebuggerNonUserCode]
            get
            {
                return valorBruto;
            }
            [DebuggerNonUserCode]
            set
            {
                valorBruto = value;
            }
        }
        public virtual decimal ValorLiquido
        {
            [DebuggerNonUserCode]
            get
            {
                return valorLiquido;
            }
            [DebuggerNonUserCode]
            set
            {
                valorLiquido = value;
            }
        }
        /// <summary>
        /// NumeroSerieECF is a free string passed straight through, null by default.
        /// </summary>
        public virtual string NumeroSerieECF
        {
            [DebuggerNonUserCode]
            get
            {
                return numeroSerieECF;
            }
            [DebuggerNonUserCode]
            set
            {
                numeroSerieECF = value;
            }
        }
        /// <summary>
        /// DataVenda is held on the item itself and is not read from Venda, so the two can differ.
        /// An unset date returns DateTime.MinValue.
        /// </summary>
        public virtual DateTime DataVenda
        {
            [DebuggerNonUserCode]
            get
            {
                return dataVenda;
            }
            [DebuggerNonUserCode]
            set
            {
                dataVenda = value;
            }
        }
        /// <summary>
        /// Share of the change rounding to apportion to this item. Not mapped, and nothing sets it
        /// yet: only EmissorNFCe's unused arredondarTroco reads it.
        /// </summary>
        public virtual decimal ValorARatear { get; set; }

        /// <summary>
        /// Cópia do item para gravar em outro banco (sincronização). Sem manterId a cópia fica com
        /// Id 0 e ganha um novo ao ser gravada. sessao é a sessão de onde o item foi lido: a cópia
        /// continua apontando para os mesmos produto e venda, que o chamador troca se precisar.
        /// </summary>
        public virtual object Clone(bool manterId, NHibernate.ISession sessao)
        {
            // MemberwiseClone copies every field in one step, ValorARatear's hidden backing field
            // included. Decimals, bool, int and DateTime are copied by value, while Venda, Produto
            // and the strings are shared references. Strings cannot change in place, so sharing
            // them has no visible effect, but both items point to one sale object and one product
            // object.
            VendaItem copia = (VendaItem)MemberwiseClone();
            // Id is cleared only on the copy after cloning, so the original item keeps its own Id.
            if (!manterId)
                copia.Id = 0;
            // The copy is returned typed as object, so callers cast it back to VendaItem before
            // use.
            return copia;
        }
    }
}
