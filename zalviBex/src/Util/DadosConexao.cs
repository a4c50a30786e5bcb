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
        /// <summary>
        /// A senha foi informada pelo operador para ficar com a conexão (frmNovoParametro).
        /// </summary>
        public bool SalvarSenha { get; set; }
        public string NomeBanco { get; set; }
        public string Porta { get; set; }
        /// <summary>
        /// Driver e dialeto do NHibernate lidos da configuração (SQLite quando não informados).
        /// </summary>
        public string FabricaDrivers { get; set; }
        public string FabricaDialetos { get; set; }
        public static string NhFabricaSQLite = typeof(NHibernate.Driver.SQLite20Driver).FullName;
        public static string NhDialetoSQLite = typeof(NHibernate.Dialect.SQLiteDialect).FullName;
        public ISession Sessao { get; private set; }
        public SessionFactory Factory { get; private set; }

        /// <summary>
        /// Call this before AdaptarDB or reading Sessao, which stays null until then. The session
        /// opens from the factory built here.
        /// </summary>
        public void InicializarConexao(bool throwException = false)
        {
            // The connection properties must be set beforehand; they are read only here.
            Factory = new SessionFactory(TipoConexao, Servidor, NomeBanco, Usuario, Senha, Porta);
            Sessao = Factory.OpenSession(throwException);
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
