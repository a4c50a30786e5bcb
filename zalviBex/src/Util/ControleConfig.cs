/*
 * Holds display settings for one named control: font name, colour, font size, background and a
 * bold flag behind plain properties, plus position and size as public fields that start at zero.
 * Nothing is validated, so callers must interpret the string values themselves.
 */
using System.Drawing;

namespace zalviBex.Util
{
	public class ControleConfig
	{
		private string nomeControle;
		private string fonte;
		private string cor;
		private float tamanhoFonte;
		private string fundo;
		private bool negrito;

		public Point Posicao = new Point(0, 0);
		public Size Tamanho = new Size(0, 0);

		public ControleConfig()
		{

		}

		public string NomeControle
		{
			get { return nomeControle; }
			set { nomeControle = value; }
		}

		public string Fonte
		{
			get { return fonte; }
			set { fonte = value; }
		}

		public string Cor
		{
			get { return cor; }
			set { cor = value; }
		}

		public float TamanhoFonte
		{
			get { return tamanhoFonte; }
			set { tamanhoFonte = value; }
		}

		public string Fundo
		{
			get { return fundo; }
			set { fundo = value; }
		}

		public bool Negrito
		{
			get { return negrito; }
			set { negrito = value; }
		}
	}
}
