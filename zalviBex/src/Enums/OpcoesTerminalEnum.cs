namespace zalviBex.Enums
{
    // Opções do terminal que o servidor (centro de dados) guarda como número e a sincronização
    // converte direto (SincronizacaoUtil.SincronizarConfiguracao). Os números são os do servidor;
    // nada no caixa dá nome a eles.

    /// <summary>Como a venda é impressa.</summary>
    public enum ModoImpressaoVenda { }

    /// <summary>O que o caixa faz quando fica inativo.</summary>
    public enum ModoInatividade { }

    /// <summary>Quando o caixa pede sangria automática.</summary>
    public enum SangriaAutomatica { }
}
