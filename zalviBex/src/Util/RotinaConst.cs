namespace zalviBex.Util
{
    public static class RotinaConst
    {
        /// <summary>
        /// A const is copied into each referencing assembly at compile time, so changing it needs
        /// those assemblies rebuilt.
        /// </summary>
        public const string LIBERAR_LIMITE_CREDITO_EXCEDIDO = "LIBLIMCREDEXC";

        /// <summary>
        /// Desconto ou acréscimo acima do máximo do operador (Correntista.FUN_LimiteDesconto).
        /// </summary>
        public const string LIBERAR_DESCONTO_MAXIMO_EXCEDIDO = "LIBDESCMAXEXC";
    }
}
