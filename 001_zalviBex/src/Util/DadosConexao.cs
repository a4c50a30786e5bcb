using zalviBex.DAO;
using zalviBex.Util;
using zalviBex.Util.Helpers;
using NHibernate;
using System;
using System.Windows.Forms;
using KeyConverter = zalviBex.Util.Helpers.KeyConverter;


namespace zalviBex.Util
{
    public class DadosConexao
    {
        public BancoDadosEnum TipoConexao { get; set; }
        public string Servidor { get; set; }
        public string Usuario { get; set; }
        public string Senha { get; set; }
        public string NomeBanco { get; set; }
        public ISession Sessao { get; private set; }
        public SessionFactory Factory { get; private set; }

        /// <summary>
        /// Call this before AdaptarDB or reading Sessao, which stays null until then. The session
        /// opens first because the factory wrapper is built from it.
        /// </summary>
        public void InicializarConexao(bool throwException = false)
        {
            // The five connection properties must be set beforehand; they are read only here.
            Sessao = SessionFactory.OpenSession(ConnectionStringHelper.GetConnectionString(TipoConexao, Servidor, Usuario, Senha, NomeBanco));
            Factory = new SessionFactory(Sessao, throwException);
        }

        public void AdaptarDB()
        {

            #region ALTERAÇÕES PARA TABELA DE circuitoCaixa
            // This query must run before the circuitoCaixa check that follows.
            Sessao.CreateSQLQuery(KeyConverter.Convert(42347).ToString()).UniqueResult();
            UpgradeDB.VerificarAlteracoesTabelaCircuitoCaixa(Sessao);
            #endregion

            Cursor.Current = Cursors.Default;
        }
    }
}
