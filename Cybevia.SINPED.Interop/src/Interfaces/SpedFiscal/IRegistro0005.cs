/*
 * Nine settable strings, so CEP, NUM and FONE keep any leading zeros or separators because none of
 * them is numeric.
 */
namespace Cybevia.SINPED.Interop.Interfaces.SpedFiscal
{
    public interface IRegistro0005
    {
        string FANTASIA { get; set; }
        string CEP { get; set; }
        string ENDERECO { get; set; }
        string NUM { get; set; }
        string COMPL { get; set; }
        string BAIRRO { get; set; }
        string FONE { get; set; }
        string FAX { get; set; }
        string EMAIL { get; set; }
    }
}
