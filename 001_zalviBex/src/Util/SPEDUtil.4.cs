namespace zalviBex.Util
{
 
    /// <summary>
    /// Classe de Utilidades para o SPED
    /// </summary>
    public static partial class SPEDUtil
    {
    }
}
