/*
 * Tabela is labelled "Cadastro", so its label and name differ. Rotina is 1.
 */
using System.ComponentModel;
namespace zalviBex.Enums
{
    public enum TipoRotinaEnum
    {
        [Description("Cadastro")]
        Tabela,
        [Description("Rotina")]
        Rotina
    }
}
