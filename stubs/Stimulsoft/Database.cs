// Stand-in for the report engine (Stimulsoft namespaces): the query-builder types in
// Stimulsoft.Database that a metadata provider (the SQLite one) extends and fills.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;

namespace Stimulsoft.Database
{
    /// <summary>Base dos provedores de metadados: conexão, execução de SQL e leitura de tabelas, visões e relações.</summary>
    public abstract class BaseMetadataProvider
    {
        protected IDbConnection internalConnection;

        protected BaseMetadataProvider(IDbConnection connection) { internalConnection = connection; }

        public abstract string ServiceName { get; }
        public virtual bool IsConnected { get; set; }
        public virtual bool IsCanCreateInternalConnection => false;

        public void Connect()
        {
            DoConnect();
            IsConnected = true;
        }

        /// <summary>Executa o SQL e devolve o leitor (só o esquema, se pedido).</summary>
        public IDataReader ExecSQL(string sql, bool schemaOnly)
        {
            CheckConnectionSet();
            return PrepareSQLDatasetInternal(sql, schemaOnly);
        }

        protected void AddInternalConnectionObject(IDbConnection connection) { internalConnection = connection; }

        protected virtual void DoConnect() { }
        protected virtual void DoDisconnect() { }
        protected virtual void CheckConnectionSet()
        {
            if (internalConnection == null) throw new InvalidOperationException("Sem conexão.");
        }
        public virtual void CreateAndBindInternalConnectionObj() { }

        public abstract void ViewQuery(IDbConnection connection, QueryBuilder queryBuilder, DataGridView dataGridView);
        protected abstract IDataReader PrepareSQLDatasetInternal(string sql, bool schemaOnly);
        protected abstract void ExecSQLInternal(string sql);
        public abstract SQLQualifiedName GetDefaultDatabaseName(BaseSyntaxProvider ASyntaxProvider);
        public abstract void LoadMetadataObjects(BaseSyntaxProvider ASyntaxProvider, MetadataFilter AMetadataFilter, MetadataContainer AMetadataContainer, SQLQualifiedName ADatabase);
        public abstract void LoadMetadataRelations(BaseSyntaxProvider ASyntaxProvider, MetadataFilter AMetadataFilter, MetadataContainer AMetadataContainer, SQLQualifiedName ADatabase);
    }

    public class BaseSyntaxProvider
    {
        public virtual bool IsSupportSchemas() => true;
    }

    /// <summary>Sintaxe sem esquemas: o nome qualificado é banco.tabela.</summary>
    public class MySQLSyntaxProvider : BaseSyntaxProvider
    {
        public override bool IsSupportSchemas() => false;
    }

    /// <summary>Nome qualificado (partes separadas por ponto).</summary>
    public class SQLQualifiedName
    {
        private readonly List<string> partes = new List<string>();
        public SQLQualifiedName(BaseSyntaxProvider syntaxProvider) { }
        public void AddName(string name, bool quoted) => partes.Add(name);
        public override string ToString() => string.Join(".", partes);
    }

    /// <summary>
    /// In this stub the filter holds no rules, so the fetchers load every object they are given. In
    /// the library a metadata filter limits which objects are loaded.
    /// </summary>
    public class MetadataFilter { }

    /// <summary>Recebe as tabelas, visões e relações lidas pelo provedor.</summary>
    public class MetadataContainer
    {
        public List<MetadataObject> Objects { get; } = new List<MetadataObject>();
        public List<MetadataRelation> Relations { get; } = new List<MetadataRelation>();
    }

    public class MetadataObject
    {
        public string Database { get; set; }
        public string Schema { get; set; }
        public string Name { get; set; }
        public bool IsSystem { get; set; }
    }

    public class MetadataTable : MetadataObject { }
    public class MetadataView : MetadataObject { }

    /// <summary>Uma coluna de chave estrangeira: a tabela/coluna de um lado (Pk) e do outro (Fk), na ordem Ordinal.</summary>
    public class MetadataRelation
    {
        public string PkDatabase { get; set; }
        public string PkSchema { get; set; }
        public string PkName { get; set; }
        public string PkField { get; set; }
        public string FkDatabase { get; set; }
        public string FkSchema { get; set; }
        public string FkName { get; set; }
        public string FkField { get; set; }
        public int Ordinal { get; set; }
    }

    /// <summary>Lê tabelas/visões de um DataTable de esquema pelas colunas indicadas.</summary>
    public class MetadataObjectFetcherFromDatatable
    {
        public MetadataObjectFetcherFromDatatable(BaseSyntaxProvider syntaxProvider, BaseMetadataProvider metadataProvider) { }

        public string SchemaFieldName { get; set; }
        public string NameFieldName { get; set; }
        /// <summary>Coluna do tipo; sem ela, toda linha vira DefaultObjectClass.</summary>
        public string TypeFieldName { get; set; }
        public string[] TableType { get; set; } = new string[0];
        public string[] SystemTableType { get; set; } = new string[0];
        public DataTable Datatable { get; set; }
        public Type DefaultObjectClass { get; set; } = typeof(MetadataTable);

        public void LoadMetadata(MetadataFilter filter, MetadataContainer container, SQLQualifiedName database)
        {
            foreach (DataRow linha in Datatable.Rows)
            {
                bool sistema = false;
                if (TypeFieldName != null)
                {
                    string tipo = Convert.ToString(linha[TypeFieldName]);
                    sistema = Array.IndexOf(SystemTableType, tipo) >= 0;
                    if (!sistema && Array.IndexOf(TableType, tipo) < 0) continue;
                }
                MetadataObject objeto = (MetadataObject)Activator.CreateInstance(DefaultObjectClass);
                objeto.Database = database?.ToString();
                objeto.Schema = SchemaFieldName == null ? null : Convert.ToString(linha[SchemaFieldName]);
                objeto.Name = Convert.ToString(linha[NameFieldName]);
                objeto.IsSystem = sistema;
                container.Objects.Add(objeto);
            }
        }
    }

    /// <summary>Lê as chaves estrangeiras de um DataTable de esquema pelas colunas indicadas.</summary>
    public class MetadataRelationsFetcherFromDatatable
    {
        public MetadataRelationsFetcherFromDatatable(BaseSyntaxProvider syntaxProvider, BaseMetadataProvider metadataProvider) { }

        public string PkSchemaFieldName { get; set; }
        public string FkSchemaFieldName { get; set; }
        public string PkDatabaseFieldName { get; set; }
        public string FkDatabaseFieldName { get; set; }
        public string PkNameFieldName { get; set; }
        public string PkFieldName { get; set; }
        public string FkNameFieldName { get; set; }
        public string FkFieldName { get; set; }
        public string OrdinalFieldName { get; set; }
        public DataTable Datatable { get; set; }

        public void LoadMetadata(MetadataFilter filter, MetadataContainer container, SQLQualifiedName database)
        {
            foreach (DataRow linha in Datatable.Rows)
            {
                container.Relations.Add(new MetadataRelation
                {
                    PkDatabase = Valor(linha, PkDatabaseFieldName), PkSchema = Valor(linha, PkSchemaFieldName),
                    PkName = Valor(linha, PkNameFieldName), PkField = Valor(linha, PkFieldName),
                    FkDatabase = Valor(linha, FkDatabaseFieldName), FkSchema = Valor(linha, FkSchemaFieldName),
                    FkName = Valor(linha, FkNameFieldName), FkField = Valor(linha, FkFieldName),
                    Ordinal = OrdinalFieldName == null ? 0 : Convert.ToInt32(linha[OrdinalFieldName])
                });
            }
        }

        private static string Valor(DataRow linha, string coluna) => coluna == null ? null : Convert.ToString(linha[coluna]);
    }

    public class QueryParameter
    {
        public string FullName { get; set; }
        public DbType DataType { get; set; }
    }

    public class QueryParameterList : List<QueryParameter> { }

    public class QueryBuilder
    {
        public string SQL { get; set; }
        public QueryParameterList Parameters { get; } = new QueryParameterList();
    }

    /// <summary>Pede os valores dos parâmetros de uma consulta e os grava no comando ao confirmar.</summary>
    public class QueryParametersForm : Form
    {
        public QueryParametersForm(QueryParameterList parameters, DbCommand command)
        {
            TableLayoutPanel painel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
            List<TextBox> caixas = new List<TextBox>();
            foreach (QueryParameter parametro in parameters)
            {
                painel.Controls.Add(new Label { Text = parametro.FullName, AutoSize = true });
                TextBox caixa = new TextBox { Width = 240 };
                caixas.Add(caixa);
                painel.Controls.Add(caixa);
            }
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            ok.Click += (s, e) => { for (int i = 0; i < caixas.Count; i++) command.Parameters[parameters[i].FullName].Value = caixas[i].Text; };
            painel.Controls.Add(ok);
            AcceptButton = ok;
            Controls.Add(painel);
            Width = 420;
            Height = 120 + 30 * caixas.Count;
        }
    }
}

namespace Stimulsoft.Database.Helpers
{
    public static class MetadataProviderList
    {
        private static readonly List<Type> providers = new List<Type>();
        public static void RegisterMetadataProvider(Type providerType) { if (!providers.Contains(providerType)) providers.Add(providerType); }
    }
}
