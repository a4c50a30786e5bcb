using System.Runtime.InteropServices;
using SuperNF.Interfaces.NFe;

namespace SuperNF.Interfaces
{
    /// <summary>
    /// Grupos
    /// </summary>
    [Guid("8B808156-B5CF-43E4-AE8E-A6C78D6B0295")]
    public interface INFeIde
    {
        //
        //  Código Numérico que compõe a Chave de Acesso
        //
        [DispId(1)]
        int cNF { get; set; }

        //
        //  Descrição da Natureza da Operação
        //
        [DispId(2)]
        string natOp { get; set; }

        //
        // Indica a forma de pagamento
        //
        [DispId(3)]
        int indPag { get; set; }

        //
        //  Código do Modelo do Documento Fiscal
        //
        [DispId(4)]
        int modelo { get; set; }

        //
        //  Série do Documento Fiscal
        //
        [DispId(5)]
        int serie { get; set; }

        //
        //  Número do Documento Fiscal
        //
        [DispId(6)]
        int nNF { get; set; }

        //
        //  Data e hora de emissão do Documento Fiscal
        //
        [DispId(7)]
        string dhEmi { get; set; }

        // Data e hora de saída ou da entrada da mercadoria/produto
        //
        [DispId(8)]
        string dhSaiEnt { get; set; }

        //
        //  Tipo do Documento Fiscal
        //
        [DispId(9)]
        int tpNF { get; set; }

        //
        //  Tipo de Emissão da NF-e
        //
        [DispId(10)]
        int tpEmis { get; set; }

        //
        //  Tipo de Ambiente
        //
        [DispId(11)]
        int tpAmb { get; set; }

        //
        //  Código do Municipio de ocorrencia do fato gerador do ICMS
        //
        [DispId(12)]
        int cMunFG { get; set; }

        //
        //  Código da UF de ocorrência do fato gerador
        //
        [DispId(13)]
        int cUF { get; set; }

        //
        //  Código da Finalidade de emissão da NF-e
        //
        //      1 = NFe Normal
        //      2 = NFe Complementar
        //      3 = NFe de Ajuste
        //      4 = Devolução de mercadoria
        //
        [DispId(14)]
        int finNFe { get; set; }

        //
        //  Formato de Impressão do DANFE
        //
        [DispId(15)]
        int tpImp { get; set; }

        //
        //  Indica operação com Consumidor final
        //
        [DispId(16)]
        int indFinal { get; set; }

        //
        //  Indica o tipo de atendimento
        //
        [DispId(17)]
        int indPres { get; set; }

        /*
         * Identificador de local de destino da operação (atribuição automática conforme fisco destinatário)
         * 1 = Operação interna
         * 2 = Operação interestadual
         * 3 = Operação com exterior
         */
        [DispId(18)]
        int idDest { get; set; }

        //
        //  DV da Chave de Acesso da NF-e
        //
        [DispId(19)]
        int cDV { get; set; }

        //
        // Documento Fiscal Referenciado
        //
        [DispId(21)]
        INFRef NFref { get; set; }

        //
        // Processo de Emissão
        //
        [DispId(20)]
        int procEmi { get; set; }

        //
        // Versão do Processo de Emissão
        //
        [DispId(22)]
        string verProc { get; set; }

        //
        // Data e Hora da entrada em contingência - Modos de emissão 4, 6 e 7
        //
        [DispId(23)]
        string dhCont { get; set; }
        
        //
        // Justificativa da entrada em contingência
        // Modos de emissão 4, 6 e 7
        //
        [DispId(24)]
        string xJust { get; set; }
    }
}
