using System.Runtime.InteropServices;
using SuperNF.Interfaces.NFe;

namespace SuperNF.Classes.NFe
{
    /// <summary>
    /// COM callers see only the INFeRetTransp members, since ClassInterfaceType.None creates no
    /// class interface. Amounts here are decimal, unlike the double-based tax groups.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class NFeRetTransp : INFeRetTransp
    {
        //
        // Serviço de transporte
        //
        public decimal vServ { get; set; }
            
        //
        //  Base de cálculo da retenção do ICMS
        //
        public decimal vBCRet { get; set; }

        //
        //  Alíquota da retenção
        //
        public decimal pICMSRet { get; set; }

        //
        //  Valor do ICMS retido
        //
        public decimal vICMSRet { get; set; }
        
        //
        //  CFOP de serviço de transporte
        //
        public int CFOP { get; set; }

        //
        //  Código do município de ocorrência do fato gerador do ICMS do transporte
        //
        public string cMunFG { get; set; }
    }
}
