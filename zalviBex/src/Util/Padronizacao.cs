namespace zalviBex
{
    /// <summary>
    /// Formatação de textos impressos no ECF.
    /// </summary>
    public static class Padronizacao
    {
        /// <summary>
        /// Colunas de uma linha da bobina do ECF.
        /// </summary>
        public const int QuantidadeColuna = 48;

        /// <summary>
        /// Centraliza o texto numa linha de "colunas" caracteres; um texto maior sai inteiro.
        /// </summary>
        public static string Completar(string texto, int colunas)
        {
            texto = texto ?? "";
            return texto.PadLeft((colunas + texto.Length) / 2).PadRight(colunas);
        }
    }
}
