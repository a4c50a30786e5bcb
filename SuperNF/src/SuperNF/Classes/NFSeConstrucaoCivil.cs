/*
 * Plain data holder for an NFS-e's construction-work section: the work code and the ART, both
 * settable strings.
 */
using SuperNF.Interfaces.NFSe;

namespace SuperNF.Classes
{
    public class NFSeConstrucaoCivil : Interfaces.NFSe.INFSeConstrucaoCivil
    {
        public string CodigoObra
        {
            get;
            set;
        }

        public string Art
        {
            get;
            set;
        }

    }
}
