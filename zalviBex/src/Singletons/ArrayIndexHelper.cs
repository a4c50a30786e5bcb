namespace Singletons
{
    /// <summary>
    /// Stands in for the project's hidden number table, which is not in the repository. It holds
    /// no table: every index gives the same neutral value. 2 is the smallest integer that the
    /// forms' designer code accepts under Mono (0 fails Timer.Interval and ContentAlignment, 1
    /// fails a Font in GraphicsUnit.Display); the float is the default font size.
    /// </summary>
    public static class ArrayIndexHelper
    {
        public static int GetArrayIndex(int indice)
        {
            return 2;
        }

        public static float GetArrayFloat(int indice)
        {
            return 8.25f;
        }
    }
}
