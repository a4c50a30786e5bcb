/*
 * Describes a fiscal note series and its model, with flags for inactive and default use.
 */
namespace zalviBex.Modelos
{
	/// <summary>
	/// Classe responsável pelas séries das notas fiscais
	/// </summary>
	public class NotaFiscalSerie
	{
		public NotaFiscalSerie() { }

		#region Itens do mapeamento

		public virtual int Id { get; set; }
		public virtual string Serie { get; set; }
		public virtual string Modelo { get; set; }
		public virtual bool Inativo { get; set; }
		public virtual bool Padrao { get; set; }
		public virtual string NumeroInicial { get; set; }
		#endregion

		public override string ToString()
		{
			// Pads the model to five and the series to two digits with leading zeros, so Modelo
			// "55" and Serie "1" give "00055 - 01"; longer values are not cut.
			return string.Format
			(
				"{0} - {1}",
				this.Modelo.PadLeft(5, '0'),
				this.Serie.PadLeft(2, '0')
			);
		}
	}
}
