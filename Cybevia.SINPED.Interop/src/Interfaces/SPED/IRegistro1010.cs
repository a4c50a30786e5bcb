/*
 * All nine IND_ flags are strings, so any value, including an empty one, passes the type, and
 * allowed characters are not checked here.
 */
namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    public interface IRegistro1010
    {
        string IND_AER { get; set; }
        string IND_CART { get; set; }
        string IND_CCRF { get; set; }
        string IND_COMB { get; set; }
        string IND_EE { get; set; }
        string IND_EXP { get; set; }
        string IND_FORM { get; set; }
        string IND_USINA { get; set; }
        string IND_VA { get; set; }
    }
}
