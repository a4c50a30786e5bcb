using Cybevia.SINPED.Interop.Enums;

namespace Cybevia.SINPED.Interop
{
    public class Class1
    {
    }

    /// <summary>
    /// Default static utility class
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// Gets the string representation of the specified Enum.
        /// </summary>
        /// <param name="COD_VER">Enum to get the translation.</param>
        /// <returns></returns>
        public static string CodVerToString(CodVerEnum COD_VER)
        {
            int id = 0;
            // Takes the two characters at index 9 of the member name; shorter names throw, and
            // non-digits leave id at 0.
            int.TryParse(COD_VER.ToString().Substring(9, 2), out id);

            // Example: "05" becomes "006", and a failed parse gives "001".
            return (id + 1).ToString().PadLeft(3, '0');
        }
    }
}
