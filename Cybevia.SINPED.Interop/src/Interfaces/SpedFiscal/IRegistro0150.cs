/*
 * Entry of IBloco0.Registros0150 identified by COD_PART, a field name also found on IRegistroC100
 * and IRegistroH010, though no object reference joins them. All twelve fields are strings.
 */
namespace Cybevia.SINPED.Interop.Interfaces.SpedFiscal
{
    public interface IRegistro0150
    {
        string COD_PART { get; set; }
        string NOME { get; set; }
        string COD_PAIS { get; set; }
        string CNPJ { get; set; }
        string CPF { get; set; }
        string IE { get; set; }
        string COD_MUN { get; set; }
        string SUFRAMA { get; set; }
        string ENDERECO { get; set; }
        string NUM { get; set; }
        string COMPL { get; set; }
        string BAIRRO { get; set; }
    }
}
