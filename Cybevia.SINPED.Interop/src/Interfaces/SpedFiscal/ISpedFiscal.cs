namespace Cybevia.SINPED.Interop.Interfaces.SpedFiscal
{
    using Cybevia.SINPED.Interop.Interfaces.SPED;

    /// <summary>
    /// Interface para SINPED.SpedFiscal
    /// </summary>
    public interface ISpedFiscal
    {
        /// <summary>
        /// bloco 0
        /// </summary>
        IBloco0 Bloco0 { get; }

        /// <summary>
        /// bloco c
        /// </summary>
        IBlocoC BlocoC { get; }

        /// <summary>
        /// bloco d
        /// </summary>
        IBlocoD BlocoD { get; }

        /// <summary>
        /// bloco e
        /// </summary>
        IBlocoE BlocoE { get; }

        /// <summary>
        /// bloco g
        /// </summary>
        IBlocoG BlocoG { get; }

        /// <summary>
        /// bloco h
        /// </summary>
        IBlocoH BlocoH { get; }

        /// <summary>
        /// bloco 1
        /// </summary>
        IBloco1 Bloco1 { get; }
        
        /// <summary>
        /// gerar arquivo
        /// </summary>
        string Gerar();
    }
}
