using zalviBex.DAO;
using zalviBex.Data;
using zalviBex.Data.Helper;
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
            if (AppInfo.TipoInstalacao == TiposInstalacao.Servidor)
            {
                var config = AppInfo.ConexaoServidor.Sessao.QueryOver<ConfiguracaoServidor>().Where(x => x.Identificador == (int)Enumeradores.ConfiguracaoServidor.CredivePDV_TentarBloquearVendaSemLimiteNoCliente).SingleOrDefault();
                // A missing setting means no blocking. A value other than true or false makes
                // bool.Parse throw, and more than one matching row makes SingleOrDefault throw.
                return config != null ? bool.Parse(config.Valor) : false;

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
            if (AppInfo.TipoInstalacao == TiposInstalacao.Servidor)
            {
                var session = AppInfo.ConexaoServidor.Sessao;

                //Coloca o limite de crédito mais atualizado do cliente
                ClienteDao.AtualizarLimiteCliente(session, cliente);
                // Runs after the limit refresh so the balance uses the newest limit.
                return MovimentoClienteDao.ConsultarSaldoCredito(cliente);

            }
            return 0;
        }
    }
}
