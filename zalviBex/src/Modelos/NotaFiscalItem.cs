/*
 * Holds one line item of a fiscal note as a plain mapped record: a link to its parent note,
 * product and tax entry, plus the prices, quantities, discounts, surcharges and tax figures for
 * that line. It has no logic, so every total and tax value is whatever the caller assigns.
 */
namespace zalviBex.Modelos
{
	/// <summary>
	/// Itens das notas fiscais
	/// </summary>
	public class NotaFiscalItem
	{
		/// <summary>
		/// The empty constructor leaves numeric fields at zero and references and strings at null
		/// until they are set.
		/// </summary>
		public NotaFiscalItem() { }

		#region Itens do mapeamento

		/// <summary>
		/// Members are virtual, so a subclass or runtime proxy can override any of them.
		/// </summary>
		public virtual int Id { get; set; }
		public virtual NotaFiscal NotaFiscal { get; set; }
		public virtual Produto Produto { get; set; }
		public virtual string Descricao { get; set; }
		public virtual decimal ValorUnitario { get; set; }
		public virtual decimal Quantidade { get; set; }
		/// <summary>
		/// This total is stored, not derived from ValorUnitario and Quantidade.
		/// </summary>
		public virtual decimal ValorTotal { get; set; }
		public virtual decimal ValorDesconto { get; set; }
		public virtual decimal TotalDesconto { get; set; }
		public virtual decimal ValorAcrescimo { get; set; }
		public virtual decimal TotalAcrescimo { get; set; }
		public virtual decimal AliquotaICMS { get; set; }
		public virtual decimal BaseICMS { get; set; }
		public virtual decimal ValorICMS { get; set; }
		public virtual decimal BaseICMSST { get; set; }
		public virtual decimal ValorICMSST { get; set; }
		public virtual decimal ValorPIS { get; set; }
		public virtual decimal ValorCOFINS { get; set; }
		public virtual decimal ValorIPI { get; set; }
		public virtual string CSTPIS { get; set; }
		public virtual string CSTCOFINS { get; set; }
		public virtual string CSTIPI { get; set; }
		public virtual string CST { get; set; }
		public virtual string CFOP { get; set; }
		/// <summary>
		/// Nothing here keeps Sequencia unique or ordered within a note.
		/// </summary>
		public virtual int Sequencia { get; set; }
		public virtual Tributo Tributo { get; set; }
		public virtual decimal PercentualCreditoSN { get; set; }
		public virtual decimal ValorCreditoSN { get; set; }
		public virtual decimal ValorTributos { get; set; }
		public virtual decimal ValorLiquido { get; set; }

		#endregion
	}
}
