// Stand-in for the ADODB COM library (msado15.dll), which doesn't exist here: its Connection
// object, a class over 008's _Connection interface, with the three transaction events. There is no
// OLE DB here either, so the connection hands its commands to an ADO.NET connection chosen by the
// provider its connection string names: sqloledb goes to System.Data.SqlClient (the SQL Server
// stand-in), any other provider (the Access one) to System.Data.OleDb (the Access stand-in).
using System;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Runtime.InteropServices;

namespace ADODB
{
    /// <summary>
    /// A connection to a data source, with Execute and BeginTrans/CommitTrans/RollbackTrans.
    /// </summary>
    public class Connection : _Connection
    {
        private string m_connectionString = "";
        private DbConnection m_connection = null;
        private DbTransaction m_transaction = null;

        public event ConnectionEvents_BeginTransCompleteEventHandler BeginTransComplete;
        public event ConnectionEvents_CommitTransCompleteEventHandler CommitTransComplete;
        public event ConnectionEvents_RollbackTransCompleteEventHandler RollbackTransComplete;

        public string ConnectionString
        {
            get { return m_connectionString; }
            set
            {
                if (m_connection != null) throw AdoError(0x800A0E79, "Operation is not allowed when the object is open.");
                m_connectionString = value ?? "";
            }
        }

        public int State
        {
            get { return m_connection == null ? (int)ObjectStateEnum.adStateClosed : (int)ObjectStateEnum.adStateOpen; }
        }

        /// <summary>
        /// An empty or null ConnectionString argument keeps the one already set.
        /// </summary>
        public void Open(string ConnectionString = "", string UserID = "", string Password = "", int Options = -1)
        {
            if (m_connection != null) throw AdoError(0x800A0E79, "Operation is not allowed when the object is open.");
            if (!string.IsNullOrEmpty(ConnectionString)) m_connectionString = ConnectionString;

            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = m_connectionString;
            object provider;
            builder.TryGetValue("Provider", out provider);

            DbConnection conn;
            if (provider != null && provider.ToString().Trim().ToLower() == "sqloledb")
            {
                builder.Remove("Provider");
                conn = new SqlConnection(builder.ConnectionString);
            }
            else
            {
                conn = new OleDbConnection(m_connectionString);
            }
            conn.Open();
            m_connection = conn;
        }

        public void Close()
        {
            CheckOpen();
            if (m_transaction != null)
            {
                m_transaction.Dispose();
                m_transaction = null;
            }
            m_connection.Close();
            m_connection = null;
        }

        /// <summary>
        /// Options is a CommandTypeEnum ORed with adExecuteNoRecords, or -1. Without
        /// adExecuteNoRecords a statement that returns rows comes back as an open read-only
        /// Recordset, any other as a closed one.
        /// </summary>
        public Recordset Execute(string CommandText, out object RecordsAffected, int Options = -1)
        {
            CheckOpen();
            Recordset rs = new Recordset();
            bool table = Options != -1 && (Options & (int)CommandTypeEnum.adCmdTable) != 0;
            string sql = table ? "select * from " + CommandText : CommandText;
            using (DbCommand cmd = CreateCommand(sql))
            {
                if (Options != -1 && (Options & (int)ExecuteOptionEnum.adExecuteNoRecords) != 0)
                {
                    RecordsAffected = cmd.ExecuteNonQuery();
                    return null;
                }
                using (DbDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.FieldCount > 0) rs.Fill(this, reader, sql, LockTypeEnum.adLockReadOnly);
                    RecordsAffected = reader.RecordsAffected;
                }
            }
            return rs;
        }

        public int BeginTrans()
        {
            CheckOpen();
            m_transaction = m_connection.BeginTransaction();
            EventStatusEnum status = EventStatusEnum.adStatusOK;
            if (BeginTransComplete != null) BeginTransComplete(1, null, ref status, this);
            return 1;
        }

        public void CommitTrans()
        {
            CheckTransaction();
            m_transaction.Commit();
            m_transaction = null;
            EventStatusEnum status = EventStatusEnum.adStatusOK;
            if (CommitTransComplete != null) CommitTransComplete(null, ref status, this);
        }

        public void RollbackTrans()
        {
            CheckTransaction();
            m_transaction.Rollback();
            m_transaction = null;
            EventStatusEnum status = EventStatusEnum.adStatusOK;
            if (RollbackTransComplete != null) RollbackTransComplete(null, ref status, this);
        }

        /// <summary>
        /// A command on the open connection, inside the transaction if one is running.
        /// </summary>
        internal DbCommand CreateCommand(string sql)
        {
            CheckOpen();
            DbCommand cmd = m_connection.CreateCommand();
            cmd.CommandText = sql;
            cmd.Transaction = m_transaction;
            return cmd;
        }

        private void CheckOpen()
        {
            if (m_connection == null) throw AdoError(0x800A0E78, "Operation is not allowed when the object is closed.");
        }

        private void CheckTransaction()
        {
            CheckOpen();
            if (m_transaction == null) throw AdoError(0x8004D00E, "No transaction is active.");
        }

        /// <summary>
        /// ADO reports its errors as COM errors with its own HRESULTs and texts.
        /// </summary>
        internal static COMException AdoError(uint hresult, string message)
        {
            return new COMException(message, unchecked((int)hresult));
        }
    }
}
