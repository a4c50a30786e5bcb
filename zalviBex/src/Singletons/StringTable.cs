namespace Singletons
{
    /// <summary>
    /// Stands in for the project's hidden string table, which is not in the repository. It holds
    /// no table: every index gives the same placeholder text, which shows that the real text is
    /// hidden.
    /// </summary>
    public static class StringTable
    {
        public const string Oculto = "texto oculto";

        public static string LookupName(int indice)
        {
            return Oculto;
        }
    }
}
