/*
 * Thirteen settable strings, including both CPF and CNPJ. The interface neither requires one to be
 * filled nor stops both being set, and COD_MUN stays text as in IRegistro0000.
 */
namespace Cybevia.SINPED.Interop.Interfaces.SpedFiscal
{
    public interface IRegistro0100
    {
        string NOME { get; set; }
        string CPF { get; set; }
        string CRC { get; set; }
        string CNPJ { get; set; }
        string CEP { get; set; }
        string ENDERECO { get; set; }
        string NUM { get; set; }
        string COMPL { get; set; }
        string BAIRRO { get; set; }
        string FONE { get; set; }
        string FAX { get; set; }
        string EMAIL { get; set; }
        string COD_MUN { get; set; }
    }
}
