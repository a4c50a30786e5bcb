/*
 * Fixed Portuguese texts for the fiscal printer emitter's messages. The _Erro variant also tells
 * the operator the Z reduction is emitted now.
 */
namespace zalviBex.Idiomas
{
    /// <summary>
    /// Textos das mensagens do emissor ECF.
    /// </summary>
    public static class Palavras
    {
        public const string zalviBex_Desenvolvido = "zalviBex";
        public const string ImpressoraObrigaZ = "A impressora fiscal exige a Redução Z.";
        public const string ImpressoraObrigaZ_Erro = "A impressora fiscal exige a Redução Z do movimento anterior. A Redução Z será emitida agora.";
    }
}
