using NHibernate;
using zalviBex.Util;

namespace zalviBex.DAO
{
    /// <summary>
    /// Dá o acesso (DAO) às entidades de uma conexão.
    /// </summary>
    public class NHibernateDAOManager
    {
        private static readonly NHibernateDAOManager instancia = new NHibernateDAOManager();

        public static NHibernateDAOManager GetInstancia()
        {
            return instancia;
        }

        /// <summary>
        /// Acesso às entidades T pela sessão da conexão (DadosConexao.Sessao).
        /// </summary>
        public NHibernateDAO<T> DAO<T>(DadosConexao conexao) where T : class
        {
            return new NHibernateDAO<T>(conexao.Sessao);
        }
    }

    /// <summary>
    /// Consulta e gravação de uma entidade.
    /// </summary>
    public class NHibernateDAO<T> where T : class
    {
        private readonly ISession sessao;

        public NHibernateDAO(ISession sessao)
        {
            this.sessao = sessao;
        }

        public IQueryOver<TEntidade, TEntidade> QueryOver<TEntidade>() where TEntidade : class
        {
            return sessao.QueryOver<TEntidade>();
        }

        /// <summary>
        /// Grava o registro na sessão dada, numa transação própria: inclui o que ainda não tem
        /// identificador e atualiza o resto.
        /// </summary>
        public void Salvar(ISession sessaoGravacao, T registro)
        {
            using (ITransaction transacao = sessaoGravacao.BeginTransaction())
            {
                sessaoGravacao.SaveOrUpdate(registro);
                transacao.Commit();
            }
        }
    }
}
