/*
 * Result record for an NF-e operation, exposed to COM only through INFeRetorno. It adds an access
 * key to the status, message, receipt and complement fields that NFSeRetorno also carries.
 */
using System.Runtime.InteropServices;

namespace SuperNF.Classes
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class NFeRetorno : Interfaces.INFeRetorno
    {
        public int Status { get; set; }
        public string Mensagem { get; set; }
        public string Recibo { get; set; }
        public string DataHoraRecibo { get; set; }
        public string ChaveAcesso { get; set; }
        public string Complemento { get; set; }
    }
}
