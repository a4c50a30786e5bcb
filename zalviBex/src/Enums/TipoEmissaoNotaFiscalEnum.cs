using System.ComponentModel;
namespace zalviBex.Enums
{
    /// <summary>
    /// Tipo de emissão da nota fiscal. NotaFiscal.TipoEmissao guarda o nome do membro.
    /// </summary>
    public enum TipoEmissaoNotaFiscalEnum
    {
        [Description("Eletrônica")]
        Eletronica
    }
}
