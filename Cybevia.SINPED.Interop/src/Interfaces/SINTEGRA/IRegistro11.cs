/*
 * Every field is a settable string, so Cep and Numero keep leading zeros and any separators
 * exactly as assigned.
 */
namespace Cybevia.SINPED.Interop.Interfaces.SINTEGRA
{
    public interface IRegistro11
    {
        string Bairro { get; set; }

        string Cep { get; set; }

        string Endereco { get; set; }

        string Complemento { get; set; }

        string Numero { get; set; }

        string Responsavel { get; set; }

        string Telefone { get; set; }
    }
}
