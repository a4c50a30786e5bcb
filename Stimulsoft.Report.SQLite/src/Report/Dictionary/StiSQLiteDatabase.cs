/*
 * Describes a SQLite database entry in the report dictionary. It keeps the name, alias and
 * connection string from its base class. It routes data work to the SQLite adapter service through
 * the type name that DataAdapterType returns, and lets the user edit its settings in a dialog.
 */
namespace Stimulsoft.Report.Dictionary
{
	#region using
    using System.Windows.Forms;
    using System.ComponentModel;
    using Stimulsoft.Report.Design;
    using Stimulsoft.Base.Localization;
    using Stimulsoft.Report.Dictionary.Design;
    using System.Collections.Generic;
    #endregion

	/// <summary>
	/// Describes SQLiteDatabase class for Reports.
	/// Extends the StiSqlDatabase
	/// </summary>
    [TypeConverter(typeof(StiSqlDatabaseConverter))]
	public class StiSQLiteDatabase : StiSqlDatabase
	{
		#region IStiService
        /// <summary>
        /// Gets the name that characterizes a service.
        /// </summary>
        public override string ServiceName
        {
            get
            {
                return StiLocalization.Get("Database", "DatabaseSQLite");
            }
        }
        #endregion
 
        #region Properties
        /// <summary>
        /// Gets a string which contains name of a class-service for getting data from database.
        /// </summary>
        protected override string DataAdapterType
        {
            get
            {
                // The adapter is resolved from this full type name, so renaming the adapter class
                // requires changing this string here and in StiSQLiteSource.
                return "Stimulsoft.Report.Dictionary.StiSQLiteAdapterService";
            }
        }
        #endregion

		#region Methods
        public override DialogResult Edit(bool newDatabase)
        {
            StiSqlDatabaseEditForm form = new StiSqlDatabaseEditForm(this);

            try
            {
                // The dialog title depends only on whether a new database is being created.
                if (newDatabase) form.Text = StiLocalization.Get("FormDatabaseEdit", "SQLiteNew");
                else form.Text = StiLocalization.Get("FormDatabaseEdit", "SQLiteEdit");
                form.tbName.Text = base.Name;
                form.tbAlias.Text = base.Alias;
                form.tbConnectionString.Text = base.ConnectionString;

                // Name, alias and connection string are copied back only when the user confirms;
                // on Cancel the properties stay unchanged.
                if (form.ShowDialog() == DialogResult.OK)
                {
                    base.Name = form.tbName.Text;
                    base.Alias = form.tbAlias.Text;
                    base.ConnectionString = form.tbConnectionString.Text;
                }

                return form.DialogResult;
            }
            finally
            {
                // The form is disposed in the finally block even when ShowDialog throws.
                if (form != null)
                    form.Dispose();
            }
        }
		#endregion

		#region Constructors
		/// <summary>
		/// The parameterless constructor gives an empty name and connection string.
		/// </summary>
		public StiSQLiteDatabase() : this(string.Empty, string.Empty)
		{
		}
		
		public StiSQLiteDatabase(string name, string connectionString) : base(name, connectionString)
		{
		}

		public StiSQLiteDatabase(string name, string alias, string connectionString) : base(name, alias, connectionString)
		{
		}

		public StiSQLiteDatabase(string name, string alias, string connectionString, bool promptUserNameAndpassword) : base(name, alias, connectionString, promptUserNameAndpassword)
		{
		}

        public StiSQLiteDatabase(string name, string alias, string connectionString, bool promptUserNameAndpassword, string key)
            : base(name, alias, connectionString, promptUserNameAndpassword, key)
		{
		}
		#endregion
	}
}
