using SuperNF.Interfaces.NFSe;

namespace SuperNF.Classes
{
    /// <summary>
    /// Service of the service invoice. Valores is created here and is read-only.
    /// </summary>
    public class NFSeServico : INFSeServico
    {
        public INFSeValores Valores { get; private set; }
        public string ItemListaServico { get; set; }
        public string CodigoTributacaoMunicipio { get; set; }
        public string Discriminacao { get; set; }
        public string CodigoMunicipio { get; set; }
        public string ExigibilidadeISS { get; set; }
        public string CodigoPais { get; set; }
        public string MunicipioIncidencia { get; set; }

        public NFSeServico()
        {
            Valores = new NFSeValores();
        }
    }
}
