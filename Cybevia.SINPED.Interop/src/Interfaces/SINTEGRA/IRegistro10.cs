/*
 * Every field is a settable string, dates included. DataInicial and DataFinal get no DateTime
 * check, so their text format rests on whoever sets them.
 */
namespace Cybevia.SINPED.Interop.Interfaces.SINTEGRA
{
    public interface IRegistro10
    {
        string CNPJ { get; set; }

        string Inscricao { get; set; }

        string Cidade { get; set; }

        string CodigoConvenio { get; set; }

        string RazaoSocial { get; set; }

        string Estado { get; set; }

        string NaturezaInformacoes { get; set; }

        string Telefone { get; set; }

        string DataInicial { get; set; }

        string DataFinal { get; set; }

        string FinalidadeArquivo { get; set; }
    }
}
