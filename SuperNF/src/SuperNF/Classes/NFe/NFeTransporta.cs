using SuperNF.Interfaces.NFe;
using System.Runtime.InteropServices;

namespace SuperNF.Classes.NFe
{
    /// <summary>
    /// Exposed to COM only through INFeTransporta. CNPJCPF carries either document in one string,
    /// so nothing here tells a CNPJ from a CPF.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class NFeTransporta : INFeTransporta
    {
        //
        //  Número do CNPJ ou CPF do transportador
        //
        public string CNPJCPF { get; set; }
        
        //
        //  Número da Inscrição Estadual do transportador
        //
        public string IE { get; set; }
        
        //
        //  Endereço do Transportador
        //
        public string xLgr { get; set; }
        
        //
        //  Nome do Município do Transportador
        //
        public string xMun { get; set; }
        
        //
        //  Nome do UF do Transportador
        //
        public string UF { get; set; }
        
        //
        //  Razão Social ou Nome do Transportador
        //
        public string xNome { get; set; }
    }
}
