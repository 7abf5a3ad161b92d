// Stand-in for System.Data.OleDb.OleDbConnection of the Access (Jet) OLE DB provider: the engine
// behind it is SQLite (Mono.Data.Sqlite). "Data Source" in the connection string names the database
// file; Provider and the other keys are ignored. A database file that does not exist yet is made
// empty from the schema script shipped beside the program (Schema.sql), as an empty Access
// database would be shipped with it.
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : DbConnection
    {
        /// <summary>
        /// The schema script the empty database is made from, beside the program.
        /// </summary>
        private const string SchemaFile = "Schema.sql";

        private string m_connectionString = "";
        private SqliteConnection m_engine;

        public OleDbConnection()
        {
        }

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return m_connectionString; }
            set { m_connectionString = value ?? ""; }
        }

        public override string Database
        {
            get { return ""; }
        }

        /// <summary>
        /// The database file named by the connection string.
        /// </summary>
        public override string DataSource
        {
            get
            {
                DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
                builder.ConnectionString = m_connectionString;
                object file;
                return builder.TryGetValue("Data Source", out file) ? Convert.ToString(file) : "";
            }
        }

        public override string ServerVersion
        {
            get { return m_engine == null ? "" : m_engine.ServerVersion; }
        }

        public override ConnectionState State
        {
            get { return m_engine == null ? ConnectionState.Closed : m_engine.State; }
        }

        /// <summary>
        /// The SQLite connection the commands run on while this one is open.
        /// </summary>
        internal SqliteConnection Engine
        {
            get { return m_engine; }
        }

        public override void Open()
        {
            if (State == ConnectionState.Open)
            {
                throw new InvalidOperationException("The connection is already open.");
            }
            string file = DataSource;
            if (file == "")
            {
                throw new InvalidOperationException("The connection string names no Data Source.");
            }
            bool missing = !File.Exists(file);
            SqliteConnection engine = new SqliteConnection("Data Source=" + file + ";Version=3");
            try
            {
                engine.Open();
                if (missing)
                {
                    CreateSchema(engine);
                }
            }
            catch (Exception ex)
            {
                engine.Dispose();
                throw new OleDbException(ex.Message, ex);
            }
            m_engine = engine;
        }

        /// <summary>
        /// Makes the tables of a new, empty database from the schema script beside the program.
        /// </summary>
        private static void CreateSchema(SqliteConnection engine)
        {
            string dir = Path.GetDirectoryName(new Uri(typeof(OleDbConnection).Assembly.CodeBase).LocalPath);
            string script = File.ReadAllText(Path.Combine(dir, SchemaFile));
            using (SqliteTransaction trans = engine.BeginTransaction())
            using (SqliteCommand cmd = new SqliteCommand(script, engine, trans))
            {
                cmd.ExecuteNonQuery();
                trans.Commit();
            }
        }

        public override void Close()
        {
            if (m_engine != null)
            {
                m_engine.Dispose();
                m_engine = null;
            }
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        public new OleDbTransaction BeginTransaction()
        {
            return (OleDbTransaction)BeginDbTransaction(IsolationLevel.Unspecified);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (State != ConnectionState.Open)
            {
                throw new InvalidOperationException("The connection is not open.");
            }
            return new OleDbTransaction(this, m_engine.BeginTransaction());
        }

        public new OleDbCommand CreateCommand()
        {
            return new OleDbCommand("", this);
        }

        protected override DbCommand CreateDbCommand()
        {
            return CreateCommand();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Close();
            }
            base.Dispose(disposing);
        }
    }
}
