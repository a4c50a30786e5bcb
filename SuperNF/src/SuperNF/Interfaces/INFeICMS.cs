using System.Runtime.InteropServices;

namespace SuperNF.Interfaces
{
    /// <summary>
    /// One flat interface covers every ICMS situation, and nothing here separates the fields by
    /// CST. Fields a given CST does not use still exist and must be ignored or left unset. CST is
    /// text, while orig, modBC and modBCST are ints.
    /// </summary>
    [Guid("DDC4CA66-D593-429E-9629-715AB3FCFCDA")]
    public interface INFeICMS
    {
        //
        //  Código de Situação Tributária - Tabela A
        //
        [DispId(1)]
        string CST { get; set; }

        //
        //  Origem da mercadoria
        //
        [DispId(2)]
        int orig { get; set; }
        
        //
        //  Modalidade de determinação da BC do ICMS
        //
        [DispId(3)]
        int modBC { get; set; }

        //
        //  Valor da BC do ICMS
        //
        [DispId(4)]
        double vBC { get; set; }

        //
        // Alíquota do imposto
        //
        [DispId(5)]
        double pICMS { get; set; }

        //
        // Valor do ICMS
        //
        [DispId(6)]
        double vICMS { get; set; }

        //
        //  Modalidade de determinação da BC do ICMS ST
        //
        [DispId(7)]
        int modBCST { get; set; }

        //
        // Percentual da margem de valor Adicionado do ICMS ST
        //
        [DispId(8)]
        double pMVAST { get; set; }

        //
        //  Percentual da redução de BC do ICMS ST
        //
        [DispId(9)]
        double pRedBCST { get; set; }

        //
        // Alíquota do imposto do ICMS ST
        //
        [DispId(10)]
        double pICMSST { get; set; }

        //
        // Valor do ICMS ST
        //
        [DispId(11)]
        double vICMSST { get; set; }

        //
        // Percentual da Redução de BC
        //
        [DispId(12)]
        double pRedBC { get; set; }

        //
        // UF para qual é devido o ICMS ST
        //
        [DispId(13)]
        string UFST { get; set; }

        //
        // Motivo da desoneração do ICMS 
        //
        [DispId(14)]
        int motDesICMS { get; set; }

        //
        // Valor da BC do ICMS ST
        //
        [DispId(15)]
        double vBCST { get; set; }

        //
        // Valor da BC do ICMS ST da UF de retenção
        //
        [DispId(16)]
        double vBCSTRet { get; set; }

        //
        // Valor do ICMS ST da UF de retenção
        //
        [DispId(17)]
        double vICMSSTRet { get; set; }

        //
        //  Percentual da BC operação própria
        //
        [DispId(18)]
        double pBCOp { get; set; }

        //
        //  Alíquota aplicável de cálculo do SN
        //
        [DispId(19)]
        double pCredSN { get; set; }

        //
        // Valor do ICMS SN
        //
        [DispId(20)]
        double vCredICMSSN { get; set; }

        //
        // Valor do ICMS Deson
        //
        [DispId(21)]
        double vICMSDeson { get; set; }


        //ICMS para itens do tipo 51
        [DispId(22)]
        double iCMSOp { get; set; }
        
        [DispId(23)]
        double pDif { get; set; }

        /// <summary>
        /// Under the NF-e deferral rule, this is the deferred share of the operation ICMS. For
        /// example, iCMSOp 180 with pDif 40 gives vICMSDif 72.
        /// </summary>
        [DispId(24)]
        double vICMSDif { get; set; }


        //ICMS para itens do CST 60
        [DispId(25)]
        double vBCSTDest { get; set; }

        [DispId(26)]
        double vICMSSTDest { get; set; }
    }
}
