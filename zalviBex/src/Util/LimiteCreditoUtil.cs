using zalviBex.DAO;
using zalviBex.Modelos;
using NHibernate.Criterion;
using NHibernate.Linq;
using System.Linq;

namespace zalviBex.Util
{
    public static class LimiteCreditoUtil
    {
        /// <summary>
        /// Consulta o limite de credito
        /// </summary>
        public static bool ControlarLimiteCredito()
        {
            // Only the server installation reads this setting; every other installation gets
            // false.
            if (Info.ModoTrabalho == ModoTrabalhoEnum.Servidor)
            {
                var config = AppInfo.ConexaoServidor.Sessao.QueryOver<ConfiguracaoServidor>().Take(1).SingleOrDefault();
                // A missing setting means no blocking.
                return config != null ? config.ControlarLimiteCredito : false;

            }
            return false;
        }

        /// <summary>
        /// Consulta o saldo do credito
        /// </summary>
        /// <param name="cliente">cliente objeto de busca</param>
        /// <returns>valor do saldo</returns>
        public static decimal ConsultarSaldoCredito(Correntista cliente)
        {
            // Other installations get zero without any query.
            if (Info.ModoTrabalho == ModoTrabalhoEnum.Servidor)
            {
                var session = AppInfo.ConexaoServidor.Sessao;

                //Coloca o limite de crédito mais atualizado do cliente
                Correntista clienteServidor = session.Get<Correntista>(cliente.Id);
                session.Refresh(clienteServidor);
                // Runs after the limit refresh so the balance uses the newest limit.
                return clienteServidor.LimiteCreditoSaldo;

            }
            return 0;
        }
    }
}
