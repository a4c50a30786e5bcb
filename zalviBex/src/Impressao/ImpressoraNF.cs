// Stand-in for the non-fiscal receipt printer (thermal printer with a cutter, driven through ACBr
// or the SAT's printer): with no device here, the paper roll is the text file
// Impressao/<printer class>.txt beside the program; printing a file appends its lines to it and
// each cut appends a cut mark.
using System;
using System.IO;

namespace zalviBex.Impressao
{
	/// <summary>
	/// Impressora não fiscal do caixa (bobina com guilhotina).
	/// </summary>
	public abstract class ImpressoraNF
	{
		/// <summary>
		/// Arquivo que faz as vezes da bobina desta impressora.
		/// </summary>
		protected string Bobina
		{
			get
			{
				string pasta = Path.Combine(AppInfo.DiretorioAplicacao, "Impressao");
				Directory.CreateDirectory(pasta);
				return Path.Combine(pasta, GetType().Name + ".txt");
			}
		}

		/// <summary>
		/// Corta o papel.
		/// </summary>
		public virtual bool AcionarGuilhotina()
		{
			File.AppendAllText(Bobina, "-------------------- corte --------------------" + Environment.NewLine);
			return true;
		}

		/// <summary>
		/// Imprime o arquivo gerado (PDF) na bobina.
		/// </summary>
		public virtual bool ImprimirPDF(string arquivo)
		{
			if (!File.Exists(arquivo))
				return false;

			File.AppendAllLines(Bobina, File.ReadAllLines(arquivo));
			return true;
		}
	}

	/// <summary>
	/// Impressora não fiscal ligada pelo ACBr (Bematech).
	/// </summary>
	public class ImpressoraACBrNF : ImpressoraNF
	{
	}

	/// <summary>
	/// Impressora do SAT.
	/// </summary>
	public class ImpressoraSAT : ImpressoraNF
	{
	}
}
