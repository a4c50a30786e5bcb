using SuperNF.Interfaces.NFSe;

namespace SuperNF.Classes
{
    /// <summary>
    /// Enviar sets Status to -1 on failure. The receipt fields are never filled by this library.
    /// </summary>
    public class NFSeRetorno : INFSeRetorno
    {
        public int Status
        {
            get;
            set;
        }

        public string Mensagem
        {
            get;
            set;
        }

        public string Recibo
        {
            get;
            set;
        }

        public string DataHoraRecibo
        {
            get;
            set;
        }

        public string Complemento
        {
            get;
            set;
        }
    }
}
