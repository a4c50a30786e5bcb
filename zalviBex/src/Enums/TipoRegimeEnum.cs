using System.ComponentModel;
namespace zalviBex.Enums
{
    /// <summary>
    /// SimplesNacional is 0 and is the default, and RegimeNormal is 2. Nenhum marks a code
    /// outside them.
    /// </summary>
    public enum TipoRegimeEnum
    {
        [Description("Simples Nacional")]
        SimplesNacional,
        [Description("Simples Nacional em Sublimite de Receita Bruta")]
        SimplesNacionalSublimite,
        [Description("Regime Normal")]
        RegimeNormal,
        [Description("Nenhum")]
        Nenhum
    }
}
