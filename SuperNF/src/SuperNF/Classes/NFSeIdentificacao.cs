/*
 * Holds the number, series and type that identify an NFS-e. NFSe.Enviar passes these three strings
 * unchanged to the native Identificacao call.
 */
using SuperNF.Interfaces.NFSe;

namespace SuperNF.Classes
{
    public class NFSeIdentificacao : Interfaces.NFSe.INFSeIdentificacao
    {
        #region INFSeIdentificacao Members

        public string Numero
        {
            get;
            set;
        }

        public string Serie
        {
            get;
            set;
        }

        public string Tipo
        {
            get;
            set;
        }

        #endregion
    }
}
