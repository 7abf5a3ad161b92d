using System;
using System.Data;
using System.Data.OleDb;

namespace OBMEVAN.Data.DBUtility
{
    /// <summary>
    /// Data access over the Access database on one shared connection that the callers open and
    /// close themselves (Open, a batch of statements, Close), so a batch does not reopen the
    /// database for every row.
    /// </summary>
    public abstract class DbHelperOleDbEx
    {
        private static string m_connectionString = "";
        private static OleDbConnection m_connection;

        /// <summary>
        /// Set by the plug-in from the application's connection string; a new string closes the
        /// shared connection.
        /// </summary>
        public static string ConnectionString
        {
            get { return m_connectionString; }
            set
            {
                Close();
                m_connection = null;
                m_connectionString = value;
            }
        }

        private static OleDbConnection Connection
        {
            get
            {
                if (m_connection == null)
                {
                    m_connection = new OleDbConnection(m_connectionString);
                }
                return m_connection;
            }
        }

        /// <summary>
        /// Opens the shared connection (if it is not open yet).
        /// </summary>
        public static void Open()
        {
            if (Connection.State != ConnectionState.Open)
            {
                Connection.Open();
            }
        }

        /// <summary>
        /// Closes the shared connection.
        /// </summary>
        public static void Close()
        {
            if (m_connection != null)
            {
                m_connection.Close();
            }
        }

        /// <summary>
        /// Runs a statement on the open shared connection and returns the number of rows it
        /// affected, or -1 when it fails (also when the connection is not open).
        /// </summary>
        public static int ExecuteSql(string SQLString, params OleDbParameter[] cmdParms)
        {
            try
            {
                using (OleDbCommand cmd = new OleDbCommand(SQLString, Connection))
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

        /// <summary>
        /// The rows of a query, in table "ds" of the DataSet; runs on the shared connection, which
        /// is opened for the query alone when it is closed.
        /// </summary>
        public static DataSet Query(string SQLString)
        {
            using (OleDbDataAdapter da = new OleDbDataAdapter(SQLString, Connection))
            {
                DataSet ds = new DataSet();
                da.Fill(ds, "ds");
                return ds;
            }
        }
    }
}
