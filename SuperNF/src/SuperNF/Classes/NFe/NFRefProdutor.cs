using System.Runtime.InteropServices;
using Cybevia.NFe.Interop.Interfaces.NFe;

namespace SuperNF.Classes.NFe
{
    /// <summary>
    /// COM-visible implementation of INFRefProdutor. AAMM is a string, so a value such as "0912"
    /// keeps its leading zero, which an int would drop. serie and nNF are ints and would not keep
    /// one.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class NFRefProdutor : INFRefProdutor
    {
        //
        //  Código da UF do Emitente do Documento Fiscal
        //
        public int cUF { get; set; }

        //
        //  Ano e Mês de Emissão da NF-e
        //
        public string AAMM { get; set; }

        //
        //  CNPJ do emitente do Documento Fiscal
        //
        public string CNPJCPF { get; set; }

        //
        //  Inscrição Estadual do Produtor
        //
        public string IE { get; set; }

        //
        //  Modelo do Documento Fiscal
        //
        public string modelo { get; set; }

        //
        //  Série do Documento Fiscal
        //
        public int serie { get; set; }

        //
        //  Número do Documento Fiscal
        //
        public int nNF { get; set; }
    }
}
