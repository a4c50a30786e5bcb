/*
 * Database engines SQLite (0, the default), SQLServer and MySQL, with descriptive labels.
 */
using System.ComponentModel;
namespace zalviBex.Util
{
    public enum BancoDadosEnum
    {
        [Description("SQLite Database System")]
        SQLite,
        [Description("Microsoft SQL Server")]
        SQLServer,
        [Description("MySQL Database Server")]
        MySQL
    }
}
