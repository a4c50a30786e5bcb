/*
 * Binds report data sources to SQLite connections kept in the dictionary's data store.
 * CreateConnectionInDataStore stores a new, unopened SQLiteConnection under the database name.
 * ConnectDataSourceToData later finds that entry by matching the source's NameInSource and builds
 * a SQLiteDataAdapter from the source's SQL. The table is then filled directly, or through the
 * source's UpdateParameters when parameters exist. GetColumnsFromData runs the same kind of query
 * to read column names and types, and TestConnection opens and closes a throwaway connection.
 */
namespace Stimulsoft.Report.Dictionary
{
    #region using
    using System;
    using System.Data;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Collections;
    using System.Data.SQLite;
    using Stimulsoft.Base;
	using Stimulsoft.Base.Services;
    using Stimulsoft.Report.Design;
    using Stimulsoft.Base.Localization;
    #endregion

	public class StiSQLiteAdapterService : StiSqlAdapterService
	{
        #region override service
        /// <summary>
        /// Gets the name that characterizes a service.
        /// </summary>
        public override string ServiceName
        {
            get
            {
                // The display name is looked up through localization, so it changes with the
                // active language.
                return StiLocalization.Get("Adapters", "AdapterSQLiteConnection");
            }
        }
        #endregion

        #region abstract implementation
        /// <summary>
        /// Gets columns of data source from the data connection
        /// </summary>
        public override StiDataColumnsCollection GetColumnsFromData(Dictionary.StiData data, Dictionary.StiDataSource dataSource)
        {
            StiDataColumnsCollection columns = new StiDataColumnsCollection();
            // If dataSource is not a StiSqlSource, source is null and the check below throws; the
            // catch logs it and an empty collection is returned.
            StiSqlSource source = dataSource as StiSqlSource;
            try
            {
                // Nothing runs unless the command text is non-empty and the stored data is a
                // SQLiteConnection; otherwise the empty collection is returned.
                if ((source.SqlCommand != null) && (source.SqlCommand.Length > 0) && data.Data is SQLiteConnection)
                {
                    SQLiteConnection connection = data.Data as SQLiteConnection;
                    OpenConnection(connection, data, dataSource.Dictionary);
                    try
                    {
                        using (SQLiteDataAdapter da = new SQLiteDataAdapter(source.SqlCommand, connection))
                        {
                            DataTable table = new DataTable();
                            table.TableName = source.Name;
                            // The query is run in full, not just for its schema, so a slow query
                            // makes reading the columns slow too.
                            da.SelectCommand.Prepare();
                            da.Fill(table);
                            foreach (DataColumn column in table.Columns)
                            {
                                // Each result column becomes a report column with its name,
                                // caption and CLR type; for example an INTEGER column read as
                                // Int64 yields a column typed System.Int64.
                                columns.Add(new StiDataColumn(column.ColumnName, column.Caption, column.DataType));
                            }

                            table.Dispose();
                        }
                    }
                    finally
                    {
                        // The connection opened above is closed after the columns are read, also
                        // when the query fails.
                        connection.Close();
                    }
                }
            }
            catch (Exception e)
            {
                // A failed open or query is logged and swallowed, so the caller gets whatever
                // columns were added before the failure, usually none.
                StiLogService.Write(this.GetType(), e);
            }

            return columns;
        }

        /// <summary>
        /// Sets Name and Alias
        /// </summary>
        public override void SetDataSourceNames(StiData data, StiDataSource dataSource)
        {
            // The base names are replaced at once by the fixed name and alias "SQLiteSource".
            base.SetDataSourceNames(data, dataSource);
            dataSource.Name = "SQLiteSource";
            dataSource.Alias = "SQLiteSource";
        }

        /// <summary>
        /// Returns a type of data source
        /// </summary>
        public override Type GetDataSourceType()
        {
            return typeof(StiSQLiteSource);
        }

        /// <summary>
        /// Gets types of data
        /// </summary>
        public override Type[] GetDataTypes()
        {
            // This is the connection type the is-checks in this class test stored data against.
            return new Type[] { typeof(SQLiteConnection) };
        }

        /// <summary>
        /// Connects data source to database
        /// </summary>
        public override void ConnectDataSourceToData(StiDictionary dictionary, StiDataSource dataSource, bool loadData)
        {
            // The source is disconnected first so that no adapter or table from an earlier connect
            // survives.
            dataSource.Disconnect();

            if (!loadData)
            {
                // Without loading, the source gets an empty table with no columns, and no
                // connection is opened.
                dataSource.DataTable = new DataTable();
            }
            else
            {
                StiSqlSource sqlSource = dataSource as StiSqlSource;

                #region Changes of connection string
                // The loop looks for the store entry whose Name equals the source's NameInSource.
                System.Collections.IEnumerator enumerator = dataSource.Dictionary.DataStore.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        Dictionary.StiData item = (Dictionary.StiData)enumerator.Current;
                        if (item.Name == sqlSource.NameInSource)
                        {
                            try
                            {
                                if (item.Data is SQLiteConnection)
                                {
                                    SQLiteConnection connection = item.ViewData as SQLiteConnection;
                                    OpenConnection(connection, item, dataSource.Dictionary);
                                    sqlSource.DataAdapter = new SQLiteDataAdapter(sqlSource.SqlCommand, connection);

                                    // Each report parameter is added with its TypeAffinity mapped
                                    // to a DbType: Int64, Double and DateTime keep their kind, and
                                    // any other value, such as Text, becomes String.
                                    foreach (StiDataParameter parameter in sqlSource.Parameters)
                                    {
                                        ((SQLiteDataAdapter)sqlSource.DataAdapter).SelectCommand.Parameters.Add(parameter.Name, (TypeAffinity)parameter.Type switch { TypeAffinity.Int64 => DbType.Int64, TypeAffinity.Double => DbType.Double, TypeAffinity.DateTime => DbType.DateTime, _ => DbType.String }, parameter.Size);
                                    }

                                    DataTable table = new DataTable();
                                    table.TableName = sqlSource.Name;
                                    dataSource.DataTable = table;

                                    if (loadData && (sqlSource.Parameters.Count > 0))
                                    {
                                        // With parameters present, the table is filled by the
                                        // source's UpdateParameters, which sets each value by
                                        // parameter name, clears the rows, applies CommandTimeout
                                        // and then fills.
                                        sqlSource.DataAdapter.SelectCommand.Prepare();
                                        sqlSource.UpdateParameters();
                                    }
                                    else
                                    {
                                        if (loadData)
                                        {
                                            ((SQLiteDataAdapter)sqlSource.DataAdapter).Fill(table);
                                            sqlSource.CheckColumnsIndexs();
                                        }
                                        else ((SQLiteDataAdapter)sqlSource.DataAdapter).FillSchema(table, SchemaType.Source);
                                    }
                                    // The search stops at the first matching entry holding a
                                    // SQLiteConnection; a matching entry of another type is
                                    // skipped and the search goes on.
                                    break;
                                }
                            }
                            catch (Exception e)
                            {
                                StiLogService.Write(this.GetType(), e);
                                // When exceptions are hidden, the error is only logged and the
                                // loop moves on to later entries.
                                if (!StiOptions.Engine.HideExceptions)
                                    throw;
                            }
                        }
                    }
                }
                finally
                {
                    // The enumerator is disposed by hand because the loop uses it directly instead
                    // of foreach.
                    if (enumerator is IDisposable)
                        ((IDisposable)enumerator).Dispose();
                }
                #endregion
            }
        }

        /// <summary>
        /// Creates data in data store and sets the specifed connection string
        /// </summary>
        public override void CreateConnectionInDataStore(StiDictionary dictionary, StiSqlDatabase database)
        {
            try
            {
                int i = 0;
                foreach (Dictionary.StiData data in dictionary.DataStore)
                {
                    if (data.Name == database.Name)
                    {
                        // Only the first entry with the same name is removed; the loop breaks at
                        // once because changing the collection mid-foreach would break the
                        // enumeration.
                        dictionary.DataStore.RemoveAt(i);
                        break;
                    }
                    i++;
                }

                // The connection is created but not opened; it is opened later when a data source
                // connects.
                SQLiteConnection connection = new SQLiteConnection(database.ConnectionString);
                StiData newData = new StiData(database.Name, connection);
                newData.IsReportData = true;
                dictionary.DataStore.Add(newData);
            }
            catch (Exception exc)
            {
                // Errors are shown to the user unless messages are hidden; either way they do not
                // propagate.
                if (!StiReport.HideMessages) StiExceptionProvider.Show(exc);
            }
        }

        /// <summary>
        /// Checks the specified connection string and gets message
        /// </summary>
        public override string TestConnection(string connectionString)
        {
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection(connectionString))
                {
                    // Success means only that Open did not throw; the using block disposes the
                    // connection on both paths.
                    connection.Open();
                    connection.Close();
                    return StiLocalization.Get("DesignerFx", "ConnectionSuccessfull");
                }
            }
            catch (Exception e)
            {
                // The failure text is the localized error prefix followed by the exception
                // message.
                return StiLocalization.Get("DesignerFx", "ConnectionError") + ": " + e.Message;
            }
        }

        /// <summary>
        /// Gets Data Syntax Provider.
        /// </summary>
        /// <returns>Returns Data Syntax Provider.</returns>
        public override object GetSyntaxProvider()
        {
            // A new syntax provider object is created on each call; nothing is cached.
            return new Stimulsoft.Database.MySQLSyntaxProvider();
        }

        public override object GetMetadataProvider(IDbConnection connection)
        {
            // The metadata provider wraps the caller's connection, so opening or closing it
            // through the provider affects that same object.
            return new Stimulsoft.Database.StiSQLiteMetadataProvider(connection);
        }
        #endregion
    }
}
