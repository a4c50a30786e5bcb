/*
 * Tests StiSQLiteAdapterService against a SQLite file in a temporary folder. xUnit builds a new
 * instance for each test, so every test gets its own folder and database from the constructor, and
 * Dispose removes them afterwards. The schema has two tables linked by a foreign key, plus a view,
 * with fixed rows. The expected columns, filtered ids, metadata and rendered lines are all derived
 * from these rows.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Database;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Xunit;

namespace zalviBex.Tests.Stimulsoft
{
    /// <summary>O adaptador SQLite sobre um banco temporário: conexão, colunas, parâmetros, metadados e relatório.</summary>
    public class SQLiteAdapterTests : IDisposable
    {
        /// <summary>
        /// The GUID in "N" format, 32 hex digits, gives each instance its own folder.
        /// </summary>
        private readonly string pasta = Path.Combine(Path.GetTempPath(), "sqlite-adapter-" + Guid.NewGuid().ToString("N"));
        private readonly string conexao;
        private readonly StiSQLiteAdapterService adaptador = new StiSQLiteAdapterService();

        public SQLiteAdapterTests()
        {
            Directory.CreateDirectory(pasta);
            conexao = "Data Source=" + Path.Combine(pasta, "banco.db");
            using (SQLiteConnection c = new SQLiteConnection(conexao))
            {
                c.Open();
                // One ExecuteNonQuery runs the whole script. venda.cliente_id references
                // cliente.id, which gives the one relation the metadata test expects. Ana has
                // sales 1 (10.5) and 3 (7), and Bia has sale 2.
                new SQLiteCommand(@"create table cliente (id integer primary key, nome text);
                    create table venda (id integer primary key, cliente_id integer references cliente(id), valor real, data datetime, cliente text);
                    create view venda_cliente as select v.id, c.nome from venda v join cliente c on c.id = v.cliente_id;
                    insert into cliente values (1, 'Ana'), (2, 'Bia');
                    insert into venda values (1, 1, 10.5, '2024-05-01 10:00:00', 'Ana'), (2, 2, 20, '2024-05-01 11:00:00', 'Bia'), (3, 1, 7, '2024-05-02 09:30:00', 'Ana');", c).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// ClearAllPools releases pooled connections that may still hold banco.db open.
        /// Directory.Delete could fail otherwise.
        /// </summary>
        public void Dispose()
        {
            SQLiteConnection.ClearAllPools();
            Directory.Delete(pasta, true);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void TestConnection_reports_success_or_the_error(bool existe)
        {
            // The missing subfolder makes the connection fail, which drives the error branch.
            string texto = existe ? conexao : "Data Source=" + Path.Combine(pasta, "nao-existe", "x.db");
            string resultado = adaptador.TestConnection(texto);
            // The expected texts come from StiLocalization, so the check follows whichever
            // language is loaded.
            if (existe) Assert.Equal(StiLocalization.Get("DesignerFx", "ConnectionSuccessfull"), resultado);
            else Assert.StartsWith(StiLocalization.Get("DesignerFx", "ConnectionError") + ": ", resultado);
        }

        [Fact]
        public void GetColumnsFromData_lists_the_query_columns_with_their_types()
        {
            StiSQLiteSource fonte = new StiSQLiteSource("Connection", "Vendas", "Vendas", "select id, valor, data, cliente from venda");
            StiDataColumnsCollection colunas = adaptador.GetColumnsFromData(new StiData("Connection", new SQLiteConnection(conexao)), fonte);
            // The types follow the declared columns: integer gives Int64, real gives Double,
            // datetime gives DateTime and text gives String.
            Assert.Equal(new[] { "id:Int64", "valor:Double", "data:DateTime", "cliente:String" }, colunas.Select(c => c.Name + ":" + c.Type.Name));
        }

        /// <summary>
        /// With the text filter, 'Ana' gives ids 1 and 3 and 'Bia' gives id 2. With the integer
        /// filter, "3" gives id 3 and "2" gives id 2. Both values are supplied as strings.
        /// </summary>
        [Theory]
        [InlineData("cliente = @p", TypeAffinity.Text, "Ana", "Bia", new long[] { 1, 3 }, new long[] { 2 })]
        [InlineData("id = @p", TypeAffinity.Int64, "3", "2", new long[] { 3 }, new long[] { 2 })]
        public void Data_source_is_filled_and_refilled_with_the_parameter_value(string filtro, TypeAffinity tipo, string valor, string outroValor, long[] ids, long[] outrosIds)
        {
            StiDictionary dicionario = new StiDictionary();
            // The connection is registered under the name "Connection", which the data source uses
            // to find it.
            adaptador.CreateConnectionInDataStore(dicionario, new StiSQLiteDatabase("Connection", conexao));
            StiSQLiteSource fonte = new StiSQLiteSource("Connection", "Vendas", "Vendas", "select id from venda where " + filtro + " order by id");
            dicionario.DataSources.Add(fonte);
            // The parameter's expression "filtro" is the name of the variable added next.
            fonte.AddParameter("@p", "filtro", tipo, 0);
            StiVariable variavel = new StiVariable { Name = "filtro", ValueObject = valor };
            dicionario.Variables.Add(variavel);

            adaptador.ConnectDataSourceToData(dicionario, fonte, true);
            Assert.Equal(ids, fonte.DataTable.Rows.Cast<DataRow>().Select(r => (long)r["id"]));

            // After the variable changes, UpdateParameters is called, and the same DataTable then
            // holds the rows for the new value.
            variavel.ValueObject = outroValor;
            fonte.UpdateParameters();
            Assert.Equal(outrosIds, fonte.DataTable.Rows.Cast<DataRow>().Select(r => (long)r["id"]));
        }

        [Fact]
        public void Metadata_provider_lists_tables_views_foreign_keys_and_database()
        {
            using (SQLiteConnection c = new SQLiteConnection(conexao))
            {
                BaseMetadataProvider provedor = (BaseMetadataProvider)adaptador.GetMetadataProvider(c);
                BaseSyntaxProvider sintaxe = (BaseSyntaxProvider)adaptador.GetSyntaxProvider();
                MetadataContainer metadados = new MetadataContainer();
                // SQLite names its primary schema "main".
                SQLQualifiedName banco = provedor.GetDefaultDatabaseName(sintaxe);
                provedor.LoadMetadataObjects(sintaxe, new MetadataFilter(), metadados, banco);
                provedor.LoadMetadataRelations(sintaxe, new MetadataFilter(), metadados, banco);

                Assert.Equal("main", banco.ToString());
                // System objects are filtered out, and the names are sorted to give a fixed order.
                // The view is reported as its own kind of object.
                Assert.Equal(new[] { "MetadataTable cliente", "MetadataTable venda", "MetadataView venda_cliente" },
                    metadados.Objects.Where(o => !o.IsSystem).Select(o => o.GetType().Name + " " + o.Name).OrderBy(s => s));
                // Exactly one relation exists, built from the references clause on
                // venda.cliente_id.
                MetadataRelation relacao = Assert.Single(metadados.Relations);
                Assert.Equal("main venda.cliente_id -> main cliente.id", relacao.PkDatabase + " " + relacao.PkName + "." + relacao.PkField
                    + " -> " + relacao.FkDatabase + " " + relacao.FkName + "." + relacao.FkField);
            }
        }

        [Fact]
        public void Report_with_a_SQLite_database_renders_its_rows_through_the_adapter()
        {
            // The report definition is written as plain lines: the database, a source filtered by
            // @cliente, the parameter bound to variable cliente_id, a title and a row band.
            string arquivo = Path.Combine(pasta, "vendas.mrt"), saida = Path.Combine(pasta, "vendas.pdf");
            File.WriteAllLines(arquivo, new[]
            {
                "database Connection StiSQLiteDatabase: " + conexao,
                "source Vendas Connection: select v.id, c.nome, v.valor from venda v join cliente c on c.id = v.cliente_id where c.id = @cliente order by v.id",
                "parameter Vendas @cliente Int64: cliente_id",
                "variable cliente_id: 0",
                "text: Vendas do cliente {cliente_id}",
                "row Vendas: {Vendas.id} {Vendas.nome} {Vendas.valor:0}",
            });
            // The adapter is registered before Load, so the report's SQLite database goes through
            // it.
            StiReport.RegisterAdapter(adaptador);
            StiReport relatorio = new StiReport();
            relatorio.Load(arquivo);
            // The variable is set after Load and before Compile and Render. Customer 1 has sales 1
            // and 3, and the "0" format turns 10.5 into 11.
            relatorio.Dictionary.Variables.Single(v => v.Name == "cliente_id").ValueObject = "1";
            relatorio.Compile();
            relatorio.Render();
            relatorio.ExportDocument(StiExportFormat.Pdf, saida);

            Assert.Equal(new[] { "Vendas do cliente 1", "1 Ana 11", "3 Ana 7" }, File.ReadAllLines(saida));
        }
    }
}
