using FluentNHibernate.Cfg;
using FluentNHibernate.Cfg.Db;
using log4net;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NHibernate;
using NHibernate.Cfg;
using FluentNHibernate.Diagnostics;
using zalviBex.Mapeamento;
using NHibernate.Tool.hbm2ddl;
using zalviBex.Util;
using log4net.Repository.Hierarchy;
using System.Reflection;
using NHibernate.Criterion;

namespace zalviBex
{
    /// <summary>
    /// Classe que vai representar uma fabrica dos objetos para acesso ao banco de dados
    /// </summary>
    public class SessionFactory
    {
        // Propriedade que vai representar a fabrica dos objetos (ORM) que irão fazer o mapeamento 
        // entre as entidades e as tabelas
        private NHibernate.ISessionFactory _sessionFactory;

        private string Servidor = "";

        private BancoDadosEnum TipoBanco;

        private string ConnectionStringLocal = string.Concat("Data Source=", string.Concat(Application.StartupPath, "\\banco.db"));

        private string ConnectionString = "";

        private string NomeBanco = "";

        /// <summary>
        /// Construtor padrão da classe SessionFactory
        /// </summary>
        public SessionFactory(Util.BancoDadosEnum tipoBanco, string servidor = "", string nomeBanco = "", string usuario = "", string senha = "", string porta = "")
        {
            // Verifica se o parâmetro passado é vazio
            if (string.IsNullOrEmpty(servidor))
                servidor = "";

            if (string.IsNullOrEmpty(nomeBanco))
                nomeBanco = "";

            ///-> Pega o nome do servidor
            Servidor = servidor;

            ///-> Armazena qual o tipo do banco de dados
            TipoBanco = tipoBanco;

            ///-> Nome do banco de dados
            NomeBanco = nomeBanco;

            ///-> Cria a connectionstring de acordo com o tipo de banco
            ConnectionString = Util.Helpers.ConnectionStringHelper.GetConnectionString(tipoBanco, servidor, usuario, senha, this.NomeBanco, porta);
        }

        /// <summary>
        /// Metodo que retorna a string de conexao a ser utilizada no banco de dados
        /// </summary>
        /// <param name="incluirDB"></param>
        public string RetornarConnectionString(bool incluirDB)
        {
            ///-> Inicia a variável do retorno da connectionstring
            string connectionString = string.Format(@"Data Source={0}", Servidor);

            ///-> Verifica se deve concatenar o nome do banco de dados
            if (incluirDB)
                connectionString += string.Format(@";Initial Catalog={0};", NomeBanco);

            ///-> Retorna a connectionstring
            return connectionString;

        }

        public FluentConfiguration GetConfig()
        {
            IPersistenceConfigurer states = null;

            ///-> Verifica o tipo de banco que será utilizado
            if (this.TipoBanco == BancoDadosEnum.SQLite)
                states = FluentNHibernate.Cfg.Db.SQLiteConfiguration.Standard
                    .ConnectionString(this.ConnectionString);
            else if (this.TipoBanco == BancoDadosEnum.MySQL)
                states = FluentNHibernate.Cfg.Db.MySQLConfiguration.Standard
                    .ConnectionString(this.ConnectionString);
            else if (this.TipoBanco == BancoDadosEnum.SQLServer)
                states = FluentNHibernate.Cfg.Db.MsSqlConfiguration.MsSql2008
                    .ConnectionString(this.ConnectionString);

            return Fluently.Configure()
                .Database(states)
                .Diagnostics(d => d.Enable())
                .Mappings(m => m.FluentMappings.AddFromAssemblyOf<ProdutoMap>());
        }
        #region -> 21/07/2016

        /// <summary>
        /// Metodo que retorna a fabrica de objetos
        /// </summary>
        /// <returns></returns>
        public ISessionFactory GetFactory()
        {
            try
            {

                ///-> Verifica se a fabrica já foi carregada
                if (_sessionFactory != null)
                    ///-> Retorna a fabrica de objeto
                    return _sessionFactory;

                ///-----------------------------------------------------------------

                ///-> Cria a fabrica de objetos
                this._sessionFactory = GetConfig()
                    // Constrói a fabrica de objetos
                    .BuildSessionFactory();

            }
            catch (Exception)
            {
                throw;
            }

            ///-> Retorno a fabrica de objetos
            return _sessionFactory;
        }
        #endregion -> 21/07/2016
        #region -> 12/09/2016
        /// <summary>
        /// Método para abrir uma sessão 'Stateless'
        /// </summary>
        /// <returns></returns>
        public IStatelessSession OpenStatelessSession()
        {
            try
            {
                ILog logger = log4net.LogManager.GetLogger("NHibernate.SQL");
                Logger log = (Logger)logger.Logger;
                log.Level = log4net.Core.Level.All;

                return GetFactory().OpenStatelessSession();
            }
            catch (Exception erro)
            {
                ///-> Verifica se é um erro de conexão com o banco de dados
                if (erro is FluentConfigurationException && erro.InnerException != null
                    && erro.InnerException.Message.ToLower().IndexOf("unknown database") > -1)
                {
                    Export(false, true, false);

                    return GetFactory().OpenStatelessSession();
                }

                DialogResult resp = MessageBox.Show("Erro ao gerar fabrica de objetos: " +
                                                    (erro.InnerException != null ? (erro.InnerException.InnerException != null ?
                                                     erro.InnerException.InnerException.Message : erro.InnerException.Message) : erro.Message));
            }

            return null;
        }

        #endregion -> 12/09/2016

        #region -> 13/10/2016

        /// <summary>
        /// Metodo que vai abrir uma nova session
        /// </summary>
        /// <param name="throwException"></param>
        /// <returns></returns>
        public ISession OpenSession(bool throwException = false)
        {
            try
            {
                ILog logger = log4net.LogManager.GetLogger("NHibernate.SQL");
                Logger log = (Logger)logger.Logger;
                log.Level = log4net.Core.Level.All;

                return GetFactory().OpenSession();
            }
            catch (Exception erro)
            {
                ///-> Verifica se é um erro de conexão com o banco de dados
                if (erro is FluentConfigurationException && erro.InnerException != null
                    && erro.InnerException.Message.ToLower().IndexOf("unknown database") > -1)
                {
                    Export(false, true, false);

                    return GetFactory().OpenSession();
                }

                if (erro.InnerException != null && erro.InnerException.InnerException is System.Reflection.ReflectionTypeLoadException)
                {
                    var typeLoadException = erro.InnerException.InnerException as ReflectionTypeLoadException;

                    var loaderExceptions = typeLoadException.LoaderExceptions;

                    string errors = "";

                    foreach (var exception in loaderExceptions)
                    {
                        errors += (exception.InnerException != null ? exception.InnerException.Message : exception.Message) + "\n";
                    }

                    Console.WriteLine(errors);
                }

                if (throwException)
                    throw erro;

                DialogResult resp = MessageBox.Show("Erro ao gerar fabrica de objetos: " +
                                                    (erro.InnerException != null ? (erro.InnerException.InnerException != null ?
                                                     erro.InnerException.InnerException.Message : erro.InnerException.Message) : erro.Message));
            }

            return null;
        }

        #endregion -> 13/10/2016

        #region -> 21/12/2016

        /// <summary>
        /// Metodo que vai gerar o banco de dados para acordo com os parametros informados
        /// </summary>
        /// <param name="script"></param>
        /// <param name="export"></param>
        /// <param name="justDrop"></param>
        public void Export(bool script, bool export, bool justDrop)
        {
            GetConfig()
                   .ExposeConfiguration(config => GerarBanco(config, script, export, justDrop))
                   .BuildConfiguration();
        }

        /// <summary>
        /// Metodo que vai gerar o banco de dados a partir da configuração de acordo com o script ou não.
        /// </summary>
        /// <param name="configuration"></param>
        /// <param name="script"></param>
        private void GerarBanco(Configuration configuration, bool script, bool export, bool justDrop)
        {
            ///-> Gera o banco de dados
            var schemaExport = new SchemaExport(configuration);

            schemaExport.Execute(script, export, justDrop);
        }
        #endregion -> 21/12/2016

        #region -> 23/12/2016
        /// <summary>
        /// Metodo que vai atualizar o banco de dados
        /// </summary>
        public void Update()
        {
            GetConfig()
                   .ExposeConfiguration(config => new SchemaUpdate(config).Execute(false, true))
                   .BuildConfiguration();
        }
        #endregion -> 23/12/2016
        #region -> 10/07/2017
        /// <summary>
        /// Metodo que carrega os registros da tabela
        /// </summary>
        /// <param name="nomeTabela"></param>
        public IList CarregarRegistros(string nomeTabela, string filtro)
        {
            var x = OpenSession(true).CreateCriteria(nomeTabela);

            if (!string.IsNullOrEmpty(filtro))
                x.Add(Expression.Sql(filtro));

            return x.List();
        }
        #endregion -> 10/07/2017
    }
}
