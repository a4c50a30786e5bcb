namespace Stimulsoft.Report.Dictionary
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using Stimulsoft.Report.Expressions;
    using Stimulsoft.Report.Dictionary.Design;
    using Stimulsoft.Base.Localization;
    using System.Data.SQLite;

    /// <summary>
    /// Represents the class which contains settings which define data adapter source 
    /// to retrieves data from the SQLite database.
    /// </summary>
    [TypeConverter(typeof(StiSqlSourceConverter))]
    public class StiSQLiteSource : StiSqlSource
    {
        #region Methods
        /// <summary>
        /// Converts a non CLR type to a CLR type. For example, the TypeAffinity.Int64 is mapped to System.Int64.
        /// </summary>
        /// <param name="sqlType">Type to convert</param>
        protected override Type ConvertDbTypeToTypeInternal(int sqlType)
        {
            // SQLite affinities other than Int64, Double and DateTime, including Text, Blob and
            // Null, all map to string.
            switch ((TypeAffinity)sqlType)
            {
                case TypeAffinity.Int64:
                    return typeof(Int64);
                case TypeAffinity.Double:
                    return typeof(double);
                case TypeAffinity.DateTime:
                    return typeof(DateTime);
                default:
                    return typeof(string);
            }
        }

        /// <summary>
        /// Gets the type of enum over DataColumnTypes.
        /// </summary>
        public override Type GetParameterTypesEnum()
        {
            return typeof(TypeAffinity);
        }

        /// <summary>
        /// Adds parameter to the collection.
        /// </summary>
        /// <returns>Added parameter</returns>
        public override StiDataParameter AddParameter()
        {
            // A new parameter starts with a localized default name, an empty expression, Text
            // affinity and size 0.
            StiDataParameter parameter = new StiDataParameter(StiLocalization.Get("PropertyMain", "Parameter"), String.Empty, (int)TypeAffinity.Text, 0);
            this.Parameters.Add(parameter);

            return parameter;
        }

        /// <summary>
        /// Creates a new parameter object with the specified values.
        /// </summary>
        /// <param name="name">Parameter name.</param>
        /// <param name="expression">Parameter expression.</param>
        /// <param name="type">Parameter type.</param>
        /// <param name="size">Parameter size.</param>
        /// <returns>The created parameter object.</returns>
        public virtual StiDataParameter AddParameter(string name, string expression, TypeAffinity type, int size)
        {
            // Goes through the parameterless overload, so the parameter is already in the
            // collection before its fields are set.
            StiDataParameter parameter = AddParameter();
            parameter.Name = name;
            parameter.Expression = expression;
            parameter.Type = (int)type;
            parameter.Size = size;
            return parameter;
        }

        /// <summary>
        /// Updates adapter's parameters from the collection
        /// </summary>
        public override void UpdateParameters()
        {
            // A null DataTable means the source is not connected, so nothing is updated.
            if (DataTable != null)
            {
                InvokeConnecting();

                // Each name must match a parameter already added to the SelectCommand, or the
                // indexer fails.
                foreach (StiDataParameter parameter in Parameters)
                {
                    ((SQLiteDataAdapter)DataAdapter).SelectCommand.Parameters[parameter.Name].Value = parameter.GetParameterValue();
                }

                DataTable table = DataTable;
                // The rows are cleared before filling again, so results from earlier parameter
                // values do not remain.
                table.Rows.Clear();
                ((SQLiteDataAdapter)DataAdapter).SelectCommand.CommandTimeout = CommandTimeout;
                ((SQLiteDataAdapter)DataAdapter).Fill(table);
                CheckColumnsIndexs();
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets data adapter type, which corresponds to this source type.
        /// </summary>
        protected override string DataAdapterType
        {
            get
            {
                return "Stimulsoft.Report.Dictionary.StiSQLiteAdapterService";
            }
        }
        #endregion

		#region Constructors
        /// <summary>
        /// An empty source has no command text and no connection name.
        /// </summary>
        public StiSQLiteSource() : this("", "", "")
		{
		}

		/// <summary>
		/// The alias defaults to the name.
		/// </summary>
		public StiSQLiteSource(string nameInSource, string name) : this(nameInSource, name, name)
		{
		}

		public StiSQLiteSource(string nameInSource, string name, string alias) : this (nameInSource, name, alias, string.Empty)
		{
		}

		public StiSQLiteSource(string nameInSource, string name, string alias, string sqlCommand) : base(nameInSource, name, alias, sqlCommand)
		{
		}

		public StiSQLiteSource(string nameInSource, string name, string alias, string sqlCommand, bool connectOnStart) : base(nameInSource, name, alias, sqlCommand, connectOnStart)
		{
		}

		public StiSQLiteSource(string nameInSource, string name, string alias, string sqlCommand, bool connectOnStart, bool reconnectOnEachRow) : base(nameInSource, name, alias, sqlCommand, connectOnStart, reconnectOnEachRow)
		{
		}

		public StiSQLiteSource(string nameInSource, string name, string alias, string sqlCommand, bool connectOnStart, bool reconnectOnEachRow, int commandTimeout) : base(nameInSource, name, alias, sqlCommand, connectOnStart, reconnectOnEachRow, commandTimeout)
		{
		}

        public StiSQLiteSource(string nameInSource, string name, string alias, string sqlCommand, bool connectOnStart, bool reconnectOnEachRow, int commandTimeout, string key)
            : base(nameInSource, name, alias, sqlCommand, connectOnStart, reconnectOnEachRow, commandTimeout, key)
		{
		}
		#endregion
    }
}
