// Stand-in for SQL Server: one client connection. Answers pre-login (no encryption), login,
// SQL batches, RPC calls of sp_executesql with typed parameters, and transaction manager requests
// (begin/commit/rollback), running each statement on SQLite over the database file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using Mono.Data.Sqlite;

namespace SqlServer
{
    /// <summary>
    /// Serves one client connection: Run reads each TDS message, joined from its packets, and
    /// dispatches it by type. The login opens this session's SQLite connection, which every later
    /// batch, sp_executesql call and begin, commit or rollback runs on. Each reply is collected in
    /// a TdsWriter and sent back in packets of the size agreed at login.
    /// </summary>
    public class TdsSession
    {
        private const byte SqlBatchType = 0x01;
        private const byte RpcType = 0x03;
        private const byte AttentionType = 0x06;
        private const byte TransactionType = 0x0E;
        private const byte LoginType = 0x10;
        private const byte PreLoginType = 0x12;
        private const ushort ExecuteSqlProcId = 10;

        private readonly TcpClient m_client;
        private readonly Stream m_stream;
        private readonly string m_database;
        private readonly TdsListener m_server;
        private SqliteConnection m_db;
        private int m_packetSize = 4096;
        private byte m_packetId;
        private long m_transactionId;
        private byte[] m_transaction;

        public TdsSession(TcpClient client, string database, TdsListener server)
        {
            m_server = server;
            m_client = client;
            m_stream = client.GetStream();
            m_database = database;
        }

        public void Run()
        {
            try
            {
                while (true)
                {
                    byte type, status;
                    byte[] msg = ReadMessage(out type, out status);
                    if (msg == null)
                    {
                        break;
                    }
                    if ((status & 0x08) != 0 && m_transaction != null)
                    {
                        // reset of a pooled connection: what a former user left open is rolled back
                        Rollback();
                        m_transaction = null;
                    }
                    switch (type)
                    {
                        case PreLoginType: PreLogin(); break;
                        case LoginType: Login(msg); break;
                        case SqlBatchType: Batch(msg); break;
                        case RpcType: Rpc(msg); break;
                        case TransactionType: Transaction(msg); break;
                        // An attention is acknowledged without cancelling anything, since each
                        // request has already run to its end before the next message is read,
                        // where SQL Server stops the running request.
                        case AttentionType:
                            TdsWriter w = new TdsWriter();
                            w.DoneToken(TdsWriter.Done, TdsWriter.DoneAttention, 0, 0);
                            Send(w);
                            break;
                        default:
                            throw new InvalidDataException("packet type 0x" + type.ToString("X2"));
                    }
                }
            }
            catch (Exception ex)
            {
                if (!(ex is IOException || ex is SocketException || ex is ObjectDisposedException))
                {
                    Console.Error.WriteLine(ex);
                }
            }
            finally
            {
                if (m_db != null)
                {
                    m_db.Dispose();
                }
                m_client.Close();
            }
        }

        #region packets

        private byte[] ReadMessage(out byte type, out byte status)
        {
            type = 0;
            status = 0;
            MemoryStream msg = new MemoryStream();
            byte[] header = new byte[8];
            bool first = true;
            while (true)
            {
                if (!ReadFully(header, 8))
                {
                    if (first)
                    {
                        return null;
                    }
                    throw new IOException("connection closed inside a message");
                }
                if (first)
                {
                    type = header[0];
                    status = header[1];
                    first = false;
                }
                int length = (header[2] << 8) | header[3];
                byte[] body = new byte[length - 8];
                if (!ReadFully(body, body.Length))
                {
                    throw new IOException("connection closed inside a packet");
                }
                msg.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0)
                {
                    return msg.ToArray();
                }
            }
        }

        private bool ReadFully(byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = m_stream.Read(buffer, read, count - read);
                if (n <= 0)
                {
                    return false;
                }
                read += n;
            }
            return true;
        }

        /// <summary>sends a reply (packet type 4, tabular result) cut into packets of the agreed size</summary>
        private void Send(TdsWriter w)
        {
            byte[] data = w.ToArray();
            int chunk = m_packetSize - 8;
            int pos = 0;
            do
            {
                int n = Math.Min(chunk, data.Length - pos);
                bool last = pos + n >= data.Length;
                byte[] packet = new byte[n + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((n + 8) >> 8);
                packet[3] = (byte)(n + 8);
                // Bytes 4 and 5 carry the session id, fixed at 51 for every connection here, where
                // SQL Server gives each session its own.
                packet[5] = 51;
                packet[6] = ++m_packetId;
                Buffer.BlockCopy(data, pos, packet, 8, n);
                m_stream.Write(packet, 0, packet.Length);
                pos += n;
            }
            while (pos < data.Length);
            m_stream.Flush();
        }

        #endregion

        #region pre-login and login

        private void PreLogin()
        {
            // VERSION, ENCRYPTION (2 = not supported), INSTOPT, THREADID, MARS (off)
            byte[][] options =
            {
                new byte[] { 11, 0, 0, 0, 0, 0 },
                new byte[] { 2 },
                new byte[] { 0 },
                new byte[] { 0, 0, 0, 0 },
                new byte[] { 0 },
            };
            TdsWriter w = new TdsWriter();
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                w.Byte(i);
                w.Byte(offset >> 8);
                w.Byte(offset);
                w.Byte(0);
                w.Byte(options[i].Length);
                offset += options[i].Length;
            }
            w.Byte(0xFF);
            foreach (byte[] o in options)
            {
                w.Bytes(o);
            }
            Send(w);
        }

        private void Login(byte[] msg)
        {
            TdsReader r = new TdsReader(msg);
            // User name and password are never read or checked: any login succeeds when the
            // database file opens.
            r.Position = 8;
            int packetSize = r.Int();
            r.Position = 68;
            int dbOffset = r.UShort();
            int dbLength = r.UShort();
            r.Position = dbOffset;
            string database = r.Unicode(dbLength);
            string file = m_database;
            if (Path.IsPathRooted(database))
            {
                // Initial Catalog naming a file: the database of this connection
                file = database;
            }
            if (database.Length == 0)
            {
                database = Path.GetFileNameWithoutExtension(m_database);
            }
            TdsWriter w = new TdsWriter();
            try
            {
                m_db = m_server.OpenDatabase(file);
            }
            catch (Exception ex)
            {
                w.Error(4060, 1, 11, "Cannot open database \"" + database + "\" requested by the login. " + ex.Message);
                w.DoneToken(TdsWriter.Done, TdsWriter.DoneError, 0, 0);
                Send(w);
                return;
            }
            w.EnvChange(1, database, "master");
            w.EnvChange(7, TdsWriter.Collation, new byte[0]);
            w.EnvChange(2, "us_english", "");
            w.LoginAck("Microsoft SQL Server");
            if (packetSize >= 512 && packetSize <= 32767)
            {
                w.EnvChange(4, packetSize.ToString(), m_packetSize.ToString());
            }
            w.DoneToken(TdsWriter.Done, 0, 0, 0);
            Send(w);
            if (packetSize >= 512 && packetSize <= 32767)
            {
                m_packetSize = packetSize;
            }
        }

        #endregion

        #region requests

        private void Batch(byte[] msg)
        {
            TdsReader r = new TdsReader(msg);
            r.SkipAllHeaders();
            string sql = r.Unicode((msg.Length - r.Position) / 2);
            TdsWriter w = new TdsWriter();
            bool ok = Execute(w, sql, null, TdsWriter.Done);
            w.DoneToken(TdsWriter.Done, ok ? (ushort)0 : TdsWriter.DoneError, 0, 0);
            Send(w);
        }

        private void Rpc(byte[] msg)
        {
            TdsReader r = new TdsReader(msg);
            r.SkipAllHeaders();
            TdsWriter w = new TdsWriter();
            ushort nameLength = r.UShort();
            string proc = nameLength == 0xFFFF ? null : r.Unicode(nameLength);
            ushort procId = nameLength == 0xFFFF ? r.UShort() : (ushort)0;
            r.UShort(); // option flags

            List<KeyValuePair<string, object>> args = new List<KeyValuePair<string, object>>();
            while (!r.AtEnd)
            {
                string name = r.BVarChar();
                byte flags = r.Byte();
                object value = r.TypedValue();
                // DEFAULT flag: the client had no value for this parameter (null kept as "not supplied")
                args.Add(new KeyValuePair<string, object>(name, (flags & 0x02) != 0 ? null : value));
            }

            bool ok;
            // Only sp_executesql, by name or by its procedure id, is run; every other procedure
            // gets error 2812, where SQL Server would run one that exists.
            if (procId != ExecuteSqlProcId && !"sp_executesql".Equals(proc, StringComparison.OrdinalIgnoreCase))
            {
                w.Error(2812, 62, 16, "Could not find stored procedure '" + (proc ?? procId.ToString()) + "'.");
                ok = false;
            }
            else
            {
                string sql = args.Count > 0 ? args[0].Value as string : null;
                Dictionary<string, object> parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                for (int i = 2; i < args.Count; i++)
                {
                    parameters[args[i].Key] = args[i].Value;
                }
                ok = Execute(w, sql ?? "", parameters, TdsWriter.DoneInProc);
            }
            w.ReturnStatus(ok ? 0 : 1);
            w.DoneToken(TdsWriter.DoneProc, ok ? (ushort)0 : TdsWriter.DoneError, 0, 0);
            Send(w);
        }

        private void Transaction(byte[] msg)
        {
            TdsReader r = new TdsReader(msg);
            r.SkipAllHeaders();
            ushort request = r.UShort();
            TdsWriter w = new TdsWriter();
            bool ok = true;
            try
            {
                switch (request)
                {
                    case 5: // begin
                        // The isolation level and transaction name that follow the request are not
                        // read; every transaction is a SQLite immediate one.
                        Run("BEGIN IMMEDIATE");
                        m_transaction = BitConverter.GetBytes(++m_transactionId);
                        w.EnvChange(8, m_transaction, new byte[0]);
                        break;
                    case 7: // commit
                        Run("COMMIT");
                        w.EnvChange(9, new byte[0], m_transaction ?? new byte[0]);
                        m_transaction = null;
                        break;
                    case 8: // rollback
                        Rollback();
                        w.EnvChange(10, new byte[0], m_transaction ?? new byte[0]);
                        m_transaction = null;
                        break;
                    default:
                        w.Error(8525, 1, 16, "Distributed transactions are not supported.");
                        ok = false;
                        break;
                }
            }
            catch (SqliteException ex)
            {
                WriteError(w, ex);
                ok = false;
            }
            w.DoneToken(TdsWriter.Done, ok ? (ushort)0 : TdsWriter.DoneError, 0, 0);
            Send(w);
        }

        /// <summary>rolls back the open transaction; one that SQLite has already ended is left so</summary>
        private void Rollback()
        {
            if (m_db != null)
            {
                try
                {
                    Run("ROLLBACK");
                }
                catch (SqliteException)
                {
                }
            }
        }

        private void Run(string sql)
        {
            using (SqliteCommand cmd = m_db.CreateCommand())
            {
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
        }

        #endregion

        #region statements

        /// <summary>runs each statement of a batch; writes its rows and a DONE token; stops at the first error</summary>
        private bool Execute(TdsWriter w, string sql, Dictionary<string, object> parameters, byte doneToken)
        {
            List<string> statements = SqlBatch.Split(sql);
            // outside a transaction each statement stands on its own, as in SQL Server; several of them
            // are written in one SQLite transaction only so that SQLite does not sync the file after each
            bool wrap = m_transaction == null && statements.Count > 1;
            if (wrap)
            {
                try
                {
                    Run("BEGIN IMMEDIATE");
                }
                catch (SqliteException ex)
                {
                    WriteError(w, ex);
                    return false;
                }
            }
            try
            {
                return Execute(w, statements, parameters, doneToken);
            }
            finally
            {
                if (wrap)
                {
                    try
                    {
                        Run("COMMIT");
                    }
                    catch (SqliteException)
                    {
                        // SQLite already ended it (an error that rolls back the whole transaction)
                    }
                }
            }
        }

        private bool Execute(TdsWriter w, List<string> statements, Dictionary<string, object> parameters, byte doneToken)
        {
            foreach (string statement in statements)
            {
                string text = SqlBatch.Translate(statement);
                try
                {
                    using (SqliteCommand cmd = m_db.CreateCommand())
                    {
                        cmd.CommandText = text;
                        foreach (string name in SqlBatch.ParameterNames(text))
                        {
                            object value;
                            if (parameters == null || !parameters.TryGetValue(name, out value))
                            {
                                w.Error(137, 2, 15, "Must declare the scalar variable \"" + name + "\".");
                                return false;
                            }
                            if (value == null)
                            {
                                w.Error(8178, 1, 16, "The parameterized query expects the parameter '" + name + "', which was not supplied.");
                                return false;
                            }
                            cmd.Parameters.Add(new SqliteParameter(name, value));
                        }
                        using (SqliteDataReader reader = cmd.ExecuteReader())
                        {
                            if (reader.FieldCount > 0)
                            {
                                int rows = WriteRows(w, reader);
                                w.DoneToken(doneToken, TdsWriter.DoneMore | TdsWriter.DoneCount, 0xC1, rows);
                            }
                            else if (reader.RecordsAffected >= 0)
                            {
                                w.DoneToken(doneToken, TdsWriter.DoneMore | TdsWriter.DoneCount, 0xC3, reader.RecordsAffected);
                            }
                            else
                            {
                                w.DoneToken(doneToken, TdsWriter.DoneMore, 0xC3, 0);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    WriteError(w, ex);
                    return false;
                }
            }
            return true;
        }

        /// <summary>writes the rows of a result (COLMETADATA, ROW...) and returns how many</summary>
        private int WriteRows(TdsWriter w, SqliteDataReader reader)
        {
            int count = reader.FieldCount;
            string[] declared = new string[count];
            for (int i = 0; i < count; i++)
            {
                declared[i] = reader.GetDataTypeName(i);
            }
            List<object[]> rows = new List<object[]>();
            while (reader.Read())
            {
                object[] row = new object[count];
                for (int i = 0; i < count; i++)
                {
                    row[i] = ResultColumn.Normalize(Value(reader, i));
                }
                rows.Add(row);
            }
            List<ResultColumn> columns = new List<ResultColumn>();
            for (int i = 0; i < count; i++)
            {
                columns.Add(ResultColumn.Describe(reader.GetName(i), declared[i], rows, i));
            }
            w.ResultSet(columns, rows);
            return rows.Count;
        }

        /// <summary>a value as its declared type gives it; as stored when it is not of that type</summary>
        private static object Value(SqliteDataReader reader, int i)
        {
            try
            {
                return reader.GetValue(i);
            }
            catch (Exception)
            {
            }
            // the typed getters accept only the storage class the value has
            try
            {
                return reader.GetInt64(i);
            }
            catch (Exception)
            {
            }
            try
            {
                return reader.GetDouble(i);
            }
            catch (Exception)
            {
            }
            try
            {
                return reader.GetString(i);
            }
            catch (Exception)
            {
            }
            long length = reader.GetBytes(i, 0, null, 0, 0);
            byte[] bytes = new byte[length];
            reader.GetBytes(i, 0, bytes, 0, (int)length);
            return bytes;
        }

        private static void WriteError(TdsWriter w, Exception ex)
        {
            string message = ex.Message;
            int nl = message.LastIndexOf('\n');
            if (nl >= 0)
            {
                message = message.Substring(nl + 1);
            }
            // Numbers are picked from the wording of SQLite's message, with 50000 when nothing
            // matches, and the text sent is SQLite's, not SQL Server's message for that number.
            int number = 50000;
            if (message.Contains("no such table")) number = 208;
            else if (message.Contains("no such column")) number = 207;
            else if (message.Contains("syntax error")) number = 102;
            else if (message.Contains("constraint")) number = 2627;
            w.Error(number, 1, 16, message);
        }

        #endregion
    }
}
