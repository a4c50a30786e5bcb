namespace Cybevia.NFe.Interop.Interfaces.NFe
{
    /// <summary>
    /// Contract for a producer document reference. modelo is text, while serie and nNF are numbers,
    /// so a leading zero there is not kept.
    /// </summary>
    public interface INFRefProdutor
    {
        //
        //  Código da UF do Emitente do Documento Fiscal
        //
        int cUF { get; set; }

        //
        //  Ano e Mês de Emissão da NF-e
        //
        string AAMM { get; set; }

        //
        //  CNPJ do emitente do Documento Fiscal
        //
        string CNPJCPF { get; set; }

        //
        //  Inscrição Estadual do Produtor
        //
        string IE { get; set; }

        //
        //  Modelo do Documento Fiscal
        //
        string modelo { get; set; }

        //
        //  Série do Documento Fiscal
        //
        int serie { get; set; }

        //
        //  Número do Documento Fiscal
        //
        int nNF { get; set; }
    }
}
