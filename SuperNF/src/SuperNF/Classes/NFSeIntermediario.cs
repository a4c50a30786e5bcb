/*
 * Plain data holder for an NFS-e intermediary: company name, CPF/CNPJ and municipal registration,
 * kept as settable strings with no validation or formatting.
 */
using SuperNF.Interfaces.NFSe;

namespace SuperNF.Classes
{
    public class NFSeIntermediario : Interfaces.NFSe.INFSeIntermediario
    {
        #region INFSeIntermediario Members

        public string RazaoSocial
        {
            get;
            set;
        }

        public string CpfCnpj
        {
            get;
            set;
        }

        public string InscricaoMunicipal
        {
            get;
            set;
        }

        #endregion
    }
}
