namespace Stimulsoft.Database
{
	using System;
	using System.Data;
	using System.Windows.Forms;
	using System.ComponentModel;

	using System.Data.SQLite;
    using Stimulsoft.Base;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Dictionary;
    using Stimulsoft.Base.Localization;
    using Stimulsoft.Base.Services;

	/// <summary>
    /// Represents SQLite metadata provider that enables to get database metadata.
	/// </summary>
    [StiServiceBitmap(typeof(StiDataAdapterService), "Stimulsoft.Report.Bmp.DataAdapter.bmp")]
    [StiServiceCategoryBitmap(typeof(StiDataAdapterService), "Stimulsoft.Report.Bmp.DataAdapter.bmp")]
	public class StiSQLiteMetadataProvider : BaseMetadataProvider
	{
		#region Fields
		/// <summary>
		/// Caches the result of GetDefaultDatabaseName. It stays null until the first call and is
		/// set back to null if that query fails.
		/// </summary>
		private SQLQualifiedName fDefaultDatabaseName = null;
		#endregion

        #region Properties
        /// <summary>
        /// Gets the name that characterizes a service.
        /// </summary>
        public override string ServiceName
        {
            get
            {
                return "SQLite Metadata Provider";
            }
        }
        /// <summary>
        /// Gets or sets connection used as source for metadata.
        /// </summary>
        [Browsable(true)]
		public SQLiteConnection Connection
		{
			get
			{
				// Returns null when the internal connection is not a SQLiteConnection.
				return this.internalConnection as SQLiteConnection;
			}
			set
			{
				if (this.internalConnection != value)
				{
					this.internalConnection = value;
				}
			}
		}

        /// <summary>
        /// Gets or sets value that defines - provider is connected to database server.
        /// </summary>
        public override bool IsConnected
        {
            get
            {
                if (Connection != null)
                    return ((Connection.State & ConnectionState.Open) == ConnectionState.Open);
                else return false;
            }
            set
            {
                base.IsConnected = value;
            }
        }

        /// <summary>
        /// Gets value that defines - specific type of provider can create internal connection object.
        /// </summary>
        public override bool IsCanCreateInternalConnection
        {
            get
            {
                return true;
            }
        }
        #endregion

		#region Methods
        /// <summary>
        /// Executes specificated query build in visually query builder.
        /// </summary>
        /// <param name="connection">Connection to database server.</param>
        /// <param name="queryBuilder">Visual query builder.</param>
        /// <param name="dataGridView">Control for show results.</param> 
        public override void ViewQuery(IDbConnection connection, QueryBuilder queryBuilder, DataGridView dataGridView)
        {
            // Assumes the passed connection creates SQLiteCommand objects; otherwise cmd is null
            // and the next line throws.
            using (SQLiteCommand cmd = connection.CreateCommand() as SQLiteCommand)
            {
                cmd.CommandTimeout = StiOptions.Dictionary.QueryBuilderConnectTimeout;
                cmd.CommandText = queryBuilder.SQL;

                // Parameters are created without values. The dialog below lets the user supply
                // them before the query runs.
                if (queryBuilder.Parameters.Count > 0)
                {
                    for (int index = 0; index < queryBuilder.Parameters.Count; index++)
                    {
                        SQLiteParameter parameter = new SQLiteParameter();
                        parameter.ParameterName = queryBuilder.Parameters[index].FullName;
                        parameter.DbType = queryBuilder.Parameters[index].DataType;
                        cmd.Parameters.Add(parameter);
                    }
                    using (QueryParametersForm form = new QueryParametersForm(queryBuilder.Parameters, cmd))
                    {
                        form.ShowDialog();
                    }
                }
                using (SQLiteDataAdapter da = new SQLiteDataAdapter(cmd))
                {
                    DataSet ds = new DataSet();

                    try
                    {
                        // Fill errors are shown to the user and not rethrown, so the grid keeps
                        // its previous data source.
                        da.Fill(ds, "QueryResult");
                        dataGridView.DataSource = ds.Tables["QueryResult"];
                    }
                    catch (Exception ex)
                    {
                        StiExceptionProvider.Show(ex);
                    }
                }
            }
        }
        /// <summary>
        /// Instructs the provider to connect to the data source.
        /// </summary>
        protected override void DoConnect()
        {
            base.DoConnect();

            CheckConnectionSet();

            // The bare rethrow passes open failures to the caller with their original stack trace.
            try
            {
                Connection.Open();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Instructs the provider to disconnect from the data source.
        /// </summary>
        protected override void DoDisconnect()
        {
            base.DoDisconnect();

            // Throws when no connection is set, before Close is reached.
            CheckConnectionSet();

            Connection.Close();
        }

        /// <summary>
        /// Checks connection is set. If specific connection object is NULL, appears exception
        /// for internal connection and generall for external. Overriden.
        /// </summary>
        protected override void CheckConnectionSet()
        {
            if (this.Connection == null)
            {
                throw new Exception(String.Format(StiLocalization.Get("QueryBuilder", "NoConnectionObject"), "Connection"));
            }
        }

        /// <summary>
        /// Retrieves query results. Overriden.
        /// </summary>
        /// <param name="sql">Text of the query.</param>
        /// <param name="schemaOnly">Indicates - instructs the query is returns only schema 
        /// information or schema and result.</param>
        /// <returns>Query results.</returns>
        protected override IDataReader PrepareSQLDatasetInternal(string sql, bool schemaOnly)
        {
            SQLiteCommand cmd = null;
            SQLiteDataReader result = null;

            // Connects on demand, so callers need not open the connection first.
            if (!IsConnected)
                Connect();

            cmd = Connection.CreateCommand();
            cmd.CommandText = sql;

            if (schemaOnly)
            {
                // SchemaOnly returns only column information and no rows. The caller owns the
                // reader and the command.
                result = cmd.ExecuteReader(CommandBehavior.SchemaOnly);
            }
            else
            {
                result = cmd.ExecuteReader();
            }

            return result;
        }

        /// <summary>
        /// Retrieves query results. Overriden.
        /// </summary>
        /// <param name="sql">Text of the query.</param>
        protected override void ExecSQLInternal(string sql)
        {
            if (!IsConnected)
                Connect();

            using (SQLiteCommand cmd = Connection.CreateCommand())
            {
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Gets name of Database, opened by connection. IT's equivalent for select DATABASE() query. Overriden.
        /// </summary>
        /// <param name="ASyntaxProvider"> Sintax provider.</param>
        /// <returns>Name of Database, opened by connection/</returns>
        public override SQLQualifiedName GetDefaultDatabaseName(BaseSyntaxProvider ASyntaxProvider)
        {
            IDataReader dr = null;
            // Only a successful result is cached. After a failure the field is null, so the query
            // is tried again on the next call.
            if (fDefaultDatabaseName != null)
            {
                return fDefaultDatabaseName;
            }

            fDefaultDatabaseName = new SQLQualifiedName(ASyntaxProvider);
            try
            {
                try
                {
                    // Any error from this query is swallowed, and the method then returns null.
                    dr = base.ExecSQL("select name from pragma_database_list", false);
                    if (dr.Read() && dr.FieldCount > 0 && !dr.IsDBNull(0))
                    {
                        fDefaultDatabaseName.AddName(dr.GetString(0), false);
                    }
                }
                catch
                {
                    fDefaultDatabaseName = null;
                }
            }
            finally
            {
                // The reader is closed whether or not the query succeeded.
                if (dr != null && !dr.IsClosed)
                {
                    dr.Close();
                }
            }

            return fDefaultDatabaseName;
        }

        /// <summary>
        /// Loads metadata tables and views.
        /// </summary>
        /// <param name="ASyntaxProvider">Syntax provider.</param>
        /// <param name="AMetadataFilter">Metadata filter - defines what objects are retrieved.</param>
        /// <param name="AMetadataContainer">Metadata container will filled by tables & views info.</param>
        /// <param name="ADatabase">Database, metadata will loaded from.</param>
        public override void LoadMetadataObjects(
            BaseSyntaxProvider ASyntaxProvider,
            MetadataFilter AMetadataFilter,
            MetadataContainer AMetadataContainer,
            SQLQualifiedName ADatabase
           )
        {
            if (!IsConnected)
                Connect();

            try
            {
                // Loads tables first and then views into the same container, using two separate
                // fetchers.
                DataTable dtable = Connection.GetSchema("TABLES");

                MetadataObjectFetcherFromDatatable mdFectcher = new MetadataObjectFetcherFromDatatable(ASyntaxProvider, this);
                mdFectcher.SchemaFieldName = "TABLE_SCHEMA";
                mdFectcher.NameFieldName = "TABLE_NAME";
                mdFectcher.TypeFieldName = "TABLE_TYPE";
                // Only rows whose TABLE_TYPE is "table" count as user tables, and "SYSTEM_TABLE"
                // rows count as system tables.
                mdFectcher.TableType = new string[] { "table" };
                mdFectcher.SystemTableType = new string[] { "SYSTEM_TABLE" };

                mdFectcher.Datatable = dtable;
                mdFectcher.LoadMetadata(AMetadataFilter, AMetadataContainer, ADatabase);

                dtable = Connection.GetSchema("VIEWS");

                mdFectcher = new MetadataObjectFetcherFromDatatable(ASyntaxProvider, this);
                mdFectcher.SchemaFieldName = "TABLE_SCHEMA";
                mdFectcher.NameFieldName = "TABLE_NAME";

                mdFectcher.Datatable = dtable;
                // Views carry no type column setting, so every row is marked as a view through the
                // default object class.
                mdFectcher.DefaultObjectClass = typeof(MetadataView);
                mdFectcher.LoadMetadata(AMetadataFilter, AMetadataContainer, ADatabase);
            }
            catch (SQLiteException sqle)
            {
                // Rethrowing this way resets the stack trace to this method.
                throw sqle;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Loads metadata relations.
        /// </summary>
        /// <param name="ASyntaxProvider">Syntax provider.</param>
        /// <param name="AMetadataFilter">Metadata filter - defines what objects are retrieved.</param>
        /// <param name="AMetadataContainer">Metadata container will filled by tables & views info.</param>
        /// <param name="ADatabase">Database, metadata will loaded from.</param>
        public override void LoadMetadataRelations(
            BaseSyntaxProvider ASyntaxProvider,
            MetadataFilter AMetadataFilter,
            MetadataContainer AMetadataContainer,
            SQLQualifiedName ADatabase
           )
        {
            if (!IsConnected)
                Connect();

            try
            {
                DataTable dtable = Connection.GetSchema("ForeignKeys");

                MetadataRelationsFetcherFromDatatable mdFectcher = new MetadataRelationsFetcherFromDatatable(ASyntaxProvider, this);
                // Schema columns are mapped either as schema or as database names, depending on
                // what the syntax provider supports.
                if (ASyntaxProvider.IsSupportSchemas())
                {
                    mdFectcher.PkSchemaFieldName = "TABLE_SCHEMA";
                    mdFectcher.FkSchemaFieldName = "FKEY_TO_SCHEMA";
                }
                else
                {
                    mdFectcher.PkDatabaseFieldName = "TABLE_CATALOG";
                    mdFectcher.FkDatabaseFieldName = "FKEY_TO_CATALOG";
                }

                mdFectcher.PkNameFieldName = "TABLE_NAME";
                mdFectcher.PkFieldName = "FKEY_FROM_COLUMN";
                mdFectcher.FkNameFieldName = "FKEY_TO_TABLE";
                mdFectcher.FkFieldName = "FKEY_TO_COLUMN";
                // FKEY_FROM_ORDINAL_POSITION orders the columns of multi-column keys.
                mdFectcher.OrdinalFieldName = "FKEY_FROM_ORDINAL_POSITION";


                mdFectcher.Datatable = dtable;

                mdFectcher.LoadMetadata(AMetadataFilter, AMetadataContainer, ADatabase);
            }
            catch (SQLiteException sqle)
            {
                throw sqle;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Creates internal connection obj and bind it. 
        /// </summary>
        public override void CreateAndBindInternalConnectionObj()
        {
            base.CreateAndBindInternalConnectionObj();
            // The new connection has no connection string, so one must be set before connecting.
            Connection = new SQLiteConnection();
            AddInternalConnectionObject(Connection);
        }
		#endregion

		#region Constructors
        public StiSQLiteMetadataProvider()
            : this((IDbConnection)null)
		{
		}

		public StiSQLiteMetadataProvider(IDbConnection connection)
			: base(connection)
		{
		}
		#endregion

		#region Class constructor.
		/// <summary>
		/// Runs once, before the first use of the type, and registers the provider in the shared
		/// list.
		/// </summary>
		static StiSQLiteMetadataProvider()
		{
			// Register this provider.
			Helpers.MetadataProviderList.RegisterMetadataProvider(typeof(StiSQLiteMetadataProvider));
		}
		#endregion
	}
}
