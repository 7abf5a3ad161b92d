// Stand-in for SQL Server: listens on 127.0.0.1 and gives each client connection its own TdsSession,
// with its own SQLite connection to the database file. A database file that does not exist yet is
// made from the schema script, when one is given.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServer
{
    public class TdsListener
    {
        private readonly TcpListener m_listener;
        private readonly string m_database;
        private readonly string m_schema;
        private static readonly object s_createLock = new object();
        private Thread m_thread;

        public TdsListener(int port, string database, string schema)
        {
            m_database = database;
            m_schema = schema;
            m_listener = new TcpListener(IPAddress.Loopback, port);
        }

        /// <summary>the port listened on (the one chosen when 0 was given)</summary>
        public int Port
        {
            get { return ((IPEndPoint)m_listener.LocalEndpoint).Port; }
        }

        public void Start()
        {
            m_listener.Start();
            m_thread = new Thread(Listen);
            m_thread.IsBackground = true;
            m_thread.Start();
        }

        public void Stop()
        {
            m_listener.Stop();
        }

        /// <summary>opens a database file, first making it from the schema script if it does not exist</summary>
        public SqliteConnection OpenDatabase(string file)
        {
            lock (s_createLock)
            {
                bool missing = !File.Exists(file);
                SqliteConnection db = new SqliteConnection("Data Source=" + file + ";Version=3;");
                db.Open();
                if (missing && m_schema != null)
                {
                    using (SqliteTransaction trans = db.BeginTransaction())
                    using (SqliteCommand cmd = new SqliteCommand(File.ReadAllText(m_schema), db, trans))
                    {
                        cmd.ExecuteNonQuery();
                        trans.Commit();
                    }
                }
                return db;
            }
        }

        private void Listen()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = m_listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                client.NoDelay = true;
                TdsSession session = new TdsSession(client, m_database, this);
                Thread thread = new Thread(session.Run);
                thread.IsBackground = true;
                thread.Start();
            }
        }
    }
}
