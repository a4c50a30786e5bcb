namespace Cybevia.NFe.Interop.Enums
{
    /// <summary>
    /// Events sent through EventoNFe. The library receives the member name; the values are the
    /// event codes of the NF-e layout.
    /// </summary>
    public enum TipoEventoEnum
    {
        CartaCorrecao = 110110,
        Cancelamento = 110111,
        ConfirmacaoOperacao = 210200,
        CienciaOperacao = 210210,
        DesconhecimentoOperacao = 210220,
        OperacaoNaoRealizada = 210240
    }
}
