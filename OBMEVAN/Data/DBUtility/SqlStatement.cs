using System;
using System.Data.Common;

namespace OBMEVAN.Data.DBUtility
{
    /// <summary>
    /// One statement of a batch that runs in a single transaction (DbHelperOleDb.ExecuteMultiSql,
    /// DbHelperSQL.ExecuteMultiSql). Parameters takes the OleDbParameter[] or SqlParameter[] of
    /// the statement.
    /// </summary>
    public class SqlStatement
    {
        public string CommandText { get; set; }

        public DbParameter[] Parameters { get; set; }
    }
}
