using System;
using System.Data;
using System.Data.SqlClient;

namespace OBMEVAN.Data.DBUtility
{
    /// <summary>
    /// Data access over the SQL Server database on one shared connection that the callers open
    /// and close themselves (Open, a batch of statements, Close), so a batch does not reconnect
    /// for every statement.
    /// </summary>
    public abstract class DbHelperSqlDbEx
    {
        private static string m_openedWith;
        private static SqlConnection m_connection;

        /// <summary>
        /// The connection string of DbHelperSQL (the same database).
        /// </summary>
        public static string ConnectionString
        {
            get { return DbHelperSQL.connectionString; }
        }

        /// <summary>
        /// Opens the shared connection (if it is not open yet), on the current connection string.
        /// </summary>
        public static void Open()
        {
            if (m_connection != null && m_connection.State == ConnectionState.Open && m_openedWith == ConnectionString)
            {
                return;
            }
            Close();
            m_openedWith = ConnectionString;
            m_connection = new SqlConnection(m_openedWith);
            m_connection.Open();
        }

        /// <summary>
        /// Closes the shared connection.
        /// </summary>
        public static void Close()
        {
            if (m_connection != null)
            {
                m_connection.Close();
                m_connection = null;
            }
        }

        /// <summary>
        /// Runs a statement (or a batch of them) on the open shared connection and returns the
        /// number of rows it affected, or -1 when it fails (also when the connection is not open).
        /// </summary>
        public static int ExecuteSql(string SQLString)
        {
            return ExecuteSql(SQLString, new SqlParameter[0]);
        }

        /// <summary>
        /// Runs a statement with its parameters on the open shared connection and returns the
        /// number of rows it affected, or -1 when it fails (also when the connection is not open).
        /// </summary>
        public static int ExecuteSql(string SQLString, params SqlParameter[] cmdParms)
        {
            try
            {
                using (SqlCommand cmd = new SqlCommand(SQLString, m_connection))
                {
                    if (cmdParms != null)
                    {
                        cmd.Parameters.AddRange(cmdParms);
                    }
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception)
            {
                return -1;
            }
        }
    }
}
