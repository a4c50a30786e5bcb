namespace zalviBex.Util
{
    /// <summary>
    /// Mensagens mostradas ao operador durante a sincronização com o servidor.
    /// </summary>
    public static class Mensagens
    {
        public const string Atencao = "Atenção";
        public const string ConexaoServidorNulaContinuar = "Não há conexão com o servidor (centro de dados).\nDeseja continuar com os dados locais?";
        public const string SincronizarConfiguracao = "Sincronizando as configurações...";
        public const string SincronizarConfiguracaoTerminal = "Sincronizando as configurações do terminal...";
        public const string ErroSincronizarConfiguracao = "Erro ao sincronizar as configurações.";
        public const string ConverterParaDbProduçao = "Confira se o banco do servidor é o de produção:";
    }

    /// <summary>
    /// Textos de andamento da sincronização com o servidor.
    /// </summary>
    public static class Textos
    {
        public const string SYNC_CIDADE_ESTADO = "Sincronizando cidades...";
        public const string SYNC_NFE = "Sincronizando as séries de nota fiscal...";
        public const string SYNC_MATERIAIS_PDV = "Sincronizando produtos e tributos...";
    }
}
