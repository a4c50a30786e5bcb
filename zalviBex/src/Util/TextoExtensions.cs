namespace zalviBex
{
    public static class TextoExtensions
    {
        /// <summary>
        /// string.Format com este texto como formato.
        /// </summary>
        public static string FormatString(this string formato, params object[] valores)
        {
            return string.Format(formato, valores);
        }
    }
}
