// Stand-in for the report engine (Stimulsoft namespaces): the report dictionary (databases, data
// store, data sources, parameters, variables) and the adapter base classes a data plug-in extends.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>Dicionário do relatório: bancos declarados, conexões abertas, fontes de dados e variáveis.</summary>
    public class StiDictionary
    {
        public List<StiDatabase> Databases { get; } = new List<StiDatabase>();
        public List<StiData> DataStore { get; } = new List<StiData>();
        public StiDataSourcesCollection DataSources { get; }
        public List<StiVariable> Variables { get; } = new List<StiVariable>();

        public StiDictionary() { DataSources = new StiDataSourcesCollection(this); }

        /// <summary>Cria as conexões de cada banco pelo adaptador registrado e conecta as fontes de dados.</summary>
        internal void Connect()
        {
            foreach (StiDatabase banco in Databases)
                if (banco is StiSqlDatabase sql) StiSqlAdapterService.Find(sql.AdapterType).CreateConnectionInDataStore(this, sql);
            foreach (StiDataSource fonte in DataSources) fonte.Connect(DataStore, true);
        }
    }

    public class StiVariable
    {
        public string Name { get; set; }
        public object ValueObject { get; set; }
    }

    /// <summary>Um objeto de dados do DataStore (por exemplo a conexão aberta de um banco).</summary>
    public class StiData
    {
        public StiData(string name, object data) { Name = name; Data = data; ViewData = data; }
        public string Name { get; set; }
        public object Data { get; set; }
        public object ViewData { get; set; }
        public bool IsReportData { get; set; }
    }

    public class StiDataColumn
    {
        public StiDataColumn(string name, string alias, Type type) { Name = name; Alias = alias; Type = type; }
        public string Name { get; }
        public string Alias { get; }
        public Type Type { get; }
    }

    public class StiDataColumnsCollection : List<StiDataColumn> { }

    public abstract class StiDatabase
    {
        public string Name { get; set; }
        public string Alias { get; set; }
        public abstract string ServiceName { get; }
        public abstract DialogResult Edit(bool newDatabase);
    }

    public abstract class StiSqlDatabase : StiDatabase
    {
        protected StiSqlDatabase(string name, string connectionString) : this(name, name, connectionString) { }
        protected StiSqlDatabase(string name, string alias, string connectionString) : this(name, alias, connectionString, false) { }
        protected StiSqlDatabase(string name, string alias, string connectionString, bool promptUserNameAndPassword) : this(name, alias, connectionString, promptUserNameAndPassword, null) { }
        /// <summary>
        /// The promptUserNameAndPassword and key arguments are dropped here, so a database can
        /// never ask for a user name and password. In the library the first one sets
        /// PromptUserNameAndPassword.
        /// </summary>
        protected StiSqlDatabase(string name, string alias, string connectionString, bool promptUserNameAndPassword, string key)
        {
            Name = name; Alias = alias; ConnectionString = connectionString;
        }

        public string ConnectionString { get; set; }
        /// <summary>Nome completo da classe do adaptador que conecta este banco.</summary>
        protected abstract string DataAdapterType { get; }
        internal string AdapterType => DataAdapterType;
    }

    public class StiDataSourcesCollection : Collection<StiDataSource>
    {
        private readonly StiDictionary dictionary;
        internal StiDataSourcesCollection(StiDictionary dictionary) { this.dictionary = dictionary; }
        protected override void InsertItem(int index, StiDataSource item) { item.Dictionary = dictionary; base.InsertItem(index, item); }
        protected override void SetItem(int index, StiDataSource item) { item.Dictionary = dictionary; base.SetItem(index, item); }
    }

    public abstract class StiDataSource
    {
        public string Name { get; set; }
        public string Alias { get; set; }
        public StiDictionary Dictionary { get; internal set; }
        public DataTable DataTable { get; set; }

        protected abstract string DataAdapterType { get; }

        /// <summary>Liga a fonte aos dados pelo adaptador do seu tipo (a conexão já está no DataStore do dicionário).</summary>
        public void Connect(List<StiData> dataStore, bool loadData)
        {
            StiSqlAdapterService.Find(DataAdapterType).ConnectDataSourceToData(Dictionary, this, loadData);
        }

        public virtual void Disconnect() { DataTable = null; }
    }

    public class StiDataParametersCollection : Collection<StiDataParameter>
    {
        private readonly StiSqlSource source;
        internal StiDataParametersCollection(StiSqlSource source) { this.source = source; }
        protected override void InsertItem(int index, StiDataParameter item) { item.Source = source; base.InsertItem(index, item); }
    }

    public class StiDataParameter
    {
        public StiDataParameter(string name, string expression, int type, int size) { Name = name; Expression = expression; Type = type; Size = size; }
        public string Name { get; set; }
        public string Expression { get; set; }
        public int Type { get; set; }
        public int Size { get; set; }
        internal StiSqlSource Source { get; set; }

        /// <summary>O valor da variável do relatório com o nome da expressão; sem tal variável, a própria expressão.</summary>
        public object GetParameterValue()
        {
            // The stub only looks up a report variable whose name equals Expression and otherwise
            // returns the text itself. The library evaluates Expression as a report expression.
            StiVariable variavel = Source?.Dictionary?.Variables.Find(v => v.Name == Expression);
            return variavel != null ? variavel.ValueObject : Expression;
        }
    }

    public abstract class StiSqlSource : StiDataSource
    {
        protected StiSqlSource(string nameInSource, string name, string alias, string sqlCommand) : this(nameInSource, name, alias, sqlCommand, true) { }
        protected StiSqlSource(string nameInSource, string name, string alias, string sqlCommand, bool connectOnStart) : this(nameInSource, name, alias, sqlCommand, connectOnStart, false) { }
        protected StiSqlSource(string nameInSource, string name, string alias, string sqlCommand, bool connectOnStart, bool reconnectOnEachRow) : this(nameInSource, name, alias, sqlCommand, connectOnStart, reconnectOnEachRow, 30) { }
        protected StiSqlSource(string nameInSource, string name, string alias, string sqlCommand, bool connectOnStart, bool reconnectOnEachRow, int commandTimeout) : this(nameInSource, name, alias, sqlCommand, connectOnStart, reconnectOnEachRow, commandTimeout, null) { }
        /// <summary>
        /// The connectOnStart, reconnectOnEachRow and key arguments are dropped here. Every source
        /// therefore connects the same way, where the library keeps ConnectOnStart and
        /// ReconnectOnEachRow on the source.
        /// </summary>
        protected StiSqlSource(string nameInSource, string name, string alias, string sqlCommand, bool connectOnStart, bool reconnectOnEachRow, int commandTimeout, string key)
        {
            NameInSource = nameInSource; Name = name; Alias = alias; SqlCommand = sqlCommand; CommandTimeout = commandTimeout;
            Parameters = new StiDataParametersCollection(this);
        }

        /// <summary>Nome do banco (StiData do DataStore) de onde a fonte lê.</summary>
        public string NameInSource { get; set; }
        public string SqlCommand { get; set; }
        public int CommandTimeout { get; set; }
        public StiDataParametersCollection Parameters { get; }
        public DbDataAdapter DataAdapter { get; set; }

        protected abstract Type ConvertDbTypeToTypeInternal(int sqlType);
        public abstract Type GetParameterTypesEnum();
        public abstract StiDataParameter AddParameter();
        public abstract void UpdateParameters();

        public override void Disconnect()
        {
            base.Disconnect();
            DataAdapter?.Dispose();
            DataAdapter = null;
        }

        /// <summary>O stand-in não mantém índices de colunas: nada a conferir.</summary>
        public void CheckColumnsIndexs() { }

        /// <summary>O stand-in não tem eventos de conexão: nada a avisar.</summary>
        public void InvokeConnecting() { }
    }

    public abstract class StiDataAdapterService
    {
        public abstract string ServiceName { get; }
    }

    /// <summary>Base dos adaptadores de bancos SQL; o relatório acha o adaptador registrado pelo nome da classe.</summary>
    public abstract class StiSqlAdapterService : StiDataAdapterService
    {
        internal static readonly List<StiSqlAdapterService> Registered = new List<StiSqlAdapterService>();

        internal static StiSqlAdapterService Find(string typeName)
        {
            return Registered.Find(a => a.GetType().FullName == typeName)
                ?? throw new InvalidOperationException("Adaptador de dados não registrado: " + typeName);
        }

        public abstract StiDataColumnsCollection GetColumnsFromData(StiData data, StiDataSource dataSource);
        public virtual void SetDataSourceNames(StiData data, StiDataSource dataSource) { dataSource.Name = data.Name; dataSource.Alias = data.Name; }
        public abstract Type GetDataSourceType();
        public abstract Type[] GetDataTypes();
        public abstract void ConnectDataSourceToData(StiDictionary dictionary, StiDataSource dataSource, bool loadData);
        public abstract void CreateConnectionInDataStore(StiDictionary dictionary, StiSqlDatabase database);
        public abstract string TestConnection(string connectionString);
        public abstract object GetSyntaxProvider();
        public abstract object GetMetadataProvider(IDbConnection connection);

        /// <summary>Abre a conexão, se estiver fechada.</summary>
        protected void OpenConnection(IDbConnection connection, StiData data, StiDictionary dictionary)
        {
            if (connection.State != ConnectionState.Open) connection.Open();
        }
    }
}

namespace Stimulsoft.Report.Dictionary.Design
{
    public class StiSqlDatabaseConverter : TypeConverter { }
    public class StiSqlSourceConverter : TypeConverter { }
}
