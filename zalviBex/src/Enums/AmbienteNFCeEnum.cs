/*
 * Selects the NFC-e environment. Homologacao is 0, so it is the default value.
 */
using System.ComponentModel;
namespace zalviBex.Enums
{
    public enum AmbienteNFCeEnum
    {
        [Description("Homologa\x00e7\x00e3o")]
        Homologacao,
        [Description("Produ\x00e7\x00e3o")]
        Producao
    }
}
