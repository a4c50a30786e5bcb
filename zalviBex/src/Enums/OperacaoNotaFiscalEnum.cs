using System.ComponentModel;
namespace zalviBex.Enums
{
    /// <summary>
    /// Operação da nota fiscal. NotaFiscal.Tipo guarda o nome do membro.
    /// </summary>
    public enum OperacaoNotaFiscalEnum
    {
        [Description("Saída")]
        Saida
    }
}
