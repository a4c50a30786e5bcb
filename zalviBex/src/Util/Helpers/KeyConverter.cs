using Singletons;

namespace zalviBex.Util.Helpers
{
    /// <summary>
    /// Stands in for the project's hidden key table, which is not in the repository. It holds no
    /// table: every key gives an object whose text is the hidden-text placeholder.
    /// </summary>
    public static class KeyConverter
    {
        public static object Convert(int chave)
        {
            return StringTable.Oculto;
        }
    }
}
