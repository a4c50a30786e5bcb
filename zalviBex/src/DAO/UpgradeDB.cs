using NHibernate;

namespace zalviBex.DAO
{
    /// <summary>
    /// Ajustes do banco local que o mapeamento não faz sozinho.
    /// </summary>
    public static class UpgradeDB
    {
        /// <summary>
        /// Verifica as alterações da tabela circuitoCaixa. Nenhum mapeamento usa essa tabela; o
        /// restante do esquema vem dos mapeamentos (SessionFactory.Update), então não há coluna a
        /// acrescentar aqui.
        /// </summary>
        public static void VerificarAlteracoesTabelaCircuitoCaixa(ISession sessao)
        {
        }
    }
}
