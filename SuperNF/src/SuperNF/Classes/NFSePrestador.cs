/*
 * Holds the service provider's data for an NFS-e as plain strings. NFSe.Enviar turns each null
 * into an empty string before sending. It parses UF as an integer, so a non-numeric UF is sent as
 * 0.
 */
using SuperNF.Interfaces.NFSe;

namespace SuperNF.Classes
{
    public class NFSePrestador : INFSePrestador
    {
        public string Cnpj
        {
            get;
            set;
        }

        public string InscricaoMunicipal
        {
            get;
            set;
        }

        public string RazaoSocial
        {
            get;
            set;
        }

        public string UF
        {
            get;
            set;
        }

        public string Endereco
        {
            get;
            set;
        }

        public string Senha
        {
            get;
            set;
        }

        public string FraseSecreta
        {
            get;
            set;
        }
    }
}
