// Stand-in for System.Data.OleDb.OleDbTransaction of the Access OLE DB provider: a transaction of
// the SQLite engine behind the OleDb stand-in.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbTransaction : DbTransaction
    {
        private readonly OleDbConnection m_connection;
        private readonly SqliteTransaction m_engine;

        internal OleDbTransaction(OleDbConnection connection, SqliteTransaction engine)
        {
            m_connection = connection;
            m_engine = engine;
        }

        internal SqliteTransaction Engine
        {
            get { return m_engine; }
        }

        public new OleDbConnection Connection
        {
            get { return m_connection; }
        }

        protected override DbConnection DbConnection
        {
            get { return m_connection; }
        }

        public override IsolationLevel IsolationLevel
        {
            get { return m_engine.IsolationLevel; }
        }

        /// <summary>
        /// Errors from the SQLite transaction reach the caller as they are, not as the
        /// OleDbException the real class raises for a provider failure.
        /// </summary>
        public override void Commit()
        {
            m_engine.Commit();
        }

        public override void Rollback()
        {
            m_engine.Rollback();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_engine.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
