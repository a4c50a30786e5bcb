namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    /// <summary>
    /// Cancelled document of a C300 range.
    /// </summary>
    public interface IRegistroC310
    {
        /// <summary>
        /// Gets or Sets Numero do incial do documento sendo cancelado.
        /// </summary>
        string NUM_DOC_CANC { get; set; }
    }
}
