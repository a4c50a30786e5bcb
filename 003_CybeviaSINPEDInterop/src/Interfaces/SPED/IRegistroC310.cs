namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    /// <summary>
    /// Its only property is private, so code outside this class can neither read nor set it.
    /// </summary>
    public class IRegistroC310
    {
        /// <summary>
        /// Gets or Sets Numero do incial do documento sendo cancelado.
        /// </summary>
        private string NUM_DOC_CANC { get; set; }
    }
}
