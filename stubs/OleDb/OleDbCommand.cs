// Stand-in for System.Data.OleDb.OleDbCommand of the Access OLE DB provider: runs its statement on
// the SQLite engine of its OleDbConnection. As the Access provider does, it binds parameters by
// position: the i-th distinct marker of the text (@name, or ?) takes the i-th parameter, whatever
// the parameter's name; a name used again is the same parameter; surplus parameters are ignored.
// Access SQL that SQLite lacks is translated: "select [distinct] top n ..." → "... limit n", and
// #date# literals → the text form in which dates are stored.
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbCommand : DbCommand
    {
        private static readonly Regex s_top = new Regex(@"^\s*select\s+(distinct\s+)?top\s+(\d+)\s+", RegexOptions.IgnoreCase);

        private string m_commandText = "";
        private OleDbConnection m_connection;
        private OleDbTransaction m_transaction;
        private readonly OleDbParameterCollection m_parameters = new OleDbParameterCollection();

        public OleDbCommand()
        {
        }

        public OleDbCommand(string cmdText)
        {
            CommandText = cmdText;
        }

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            m_connection = connection;
        }

        public OleDbCommand(string cmdText, OleDbConnection connection, OleDbTransaction transaction)
            : this(cmdText, connection)
        {
            m_transaction = transaction;
        }

        public override string CommandText
        {
            get { return m_commandText; }
            set { m_commandText = value ?? ""; }
        }

        /// <summary>
        /// CommandTimeout and CommandType are kept but never read, so every text runs as SQL and no
        /// time limit is passed on, whereas the real command applies the timeout and treats
        /// TableDirect and StoredProcedure differently.
        /// </summary>
        public override int CommandTimeout { get; set; } = 30;

        public override CommandType CommandType { get; set; } = CommandType.Text;

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        public new OleDbConnection Connection
        {
            get { return m_connection; }
            set { m_connection = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return m_connection; }
            set { m_connection = (OleDbConnection)value; }
        }

        public new OleDbParameterCollection Parameters
        {
            get { return m_parameters; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return m_parameters; }
        }

        public new OleDbTransaction Transaction
        {
            get { return m_transaction; }
            set { m_transaction = value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return m_transaction; }
            set { m_transaction = (OleDbTransaction)value; }
        }

        /// <summary>
        /// Cancel and Prepare do nothing here; the real command asks the provider to cancel the
        /// running statement or to prepare it.
        /// </summary>
        public override void Cancel()
        {
        }

        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return new OleDbParameter();
        }

        public override int ExecuteNonQuery()
        {
            SqliteCommand cmd = EngineCommand();
            try
            {
                return cmd.ExecuteNonQuery();
            }
            catch (SqliteException ex)
            {
                // Only SQLite errors become OleDbException, and they carry SQLite's message, not
                // the Access provider's.
                throw new OleDbException(ex.Message, ex);
            }
            finally
            {
                cmd.Dispose();
            }
        }

        public override object ExecuteScalar()
        {
            SqliteCommand cmd = EngineCommand();
            try
            {
                return cmd.ExecuteScalar();
            }
            catch (SqliteException ex)
            {
                throw new OleDbException(ex.Message, ex);
            }
            finally
            {
                cmd.Dispose();
            }
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            SqliteCommand cmd = EngineCommand();
            try
            {
                return cmd.ExecuteReader(behavior);
            }
            catch (SqliteException ex)
            {
                throw new OleDbException(ex.Message, ex);
            }
        }

        /// <summary>
        /// The command for the engine: the translated text, each marker bound to the parameter
        /// at its position.
        /// </summary>
        private SqliteCommand EngineCommand()
        {
            if (m_connection == null || m_connection.State != ConnectionState.Open)
            {
                throw new InvalidOperationException("The command requires an open and available Connection.");
            }
            List<string> markers = new List<string>();
            SqliteCommand cmd = new SqliteCommand(Translate(m_commandText, markers), m_connection.Engine);
            if (m_transaction != null)
            {
                cmd.Transaction = m_transaction.Engine;
            }
            if (markers.Count > m_parameters.Count)
            {
                cmd.Dispose();
                throw new OleDbException("No value given for one or more required parameters.", null);
            }
            for (int i = 0; i < markers.Count; i++)
            {
                cmd.Parameters.Add(new SqliteParameter("@p" + i, m_parameters[i].EngineValue()));
            }
            return cmd;
        }

        /// <summary>
        /// Access SQL → SQLite: markers become @p0, @p1, … by position (a repeated name keeps its
        /// first position), #date# literals become quoted dates, TOP n becomes LIMIT n. Quoted
        /// strings and [names] are left as they are.
        /// </summary>
        internal static string Translate(string text, List<string> markers)
        {
            StringBuilder sql = new StringBuilder(text.Length + 16);
            int i = 0;
            while (i < text.Length)
            {
                char c = text[i];
                if (c == '\'' || c == '"' || c == '[')
                {
                    char close = c == '[' ? ']' : c;
                    int end = text.IndexOf(close, i + 1);
                    end = end < 0 ? text.Length - 1 : end;
                    sql.Append(text, i, end - i + 1);
                    i = end + 1;
                }
                else if (c == '@' && i + 1 < text.Length && text[i + 1] == '@')
                {
                    int end = NameEnd(text, i + 2);
                    sql.Append(text, i, end - i);
                    i = end;
                }
                else if (c == '@' || c == '?')
                {
                    int end = c == '@' ? NameEnd(text, i + 1) : i + 1;
                    string name = c == '@' ? text.Substring(i, end - i) : null;
                    int index = name == null ? -1 : markers.FindIndex(m => string.Equals(m, name, StringComparison.OrdinalIgnoreCase));
                    if (index < 0)
                    {
                        markers.Add(name);
                        index = markers.Count - 1;
                    }
                    sql.Append("@p").Append(index);
                    i = end;
                }
                else if (c == '#' && text.IndexOf('#', i + 1) > 0)
                {
                    int end = text.IndexOf('#', i + 1);
                    DateTime date;
                    if (DateTime.TryParse(text.Substring(i + 1, end - i - 1), CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                    {
                        sql.Append('\'').Append(date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)).Append('\'');
                    }
                    else
                    {
                        sql.Append(text, i, end - i + 1);
                    }
                    i = end + 1;
                }
                else
                {
                    sql.Append(c);
                    i++;
                }
            }

            string result = sql.ToString();
            Match top = s_top.Match(result);
            if (top.Success)
            {
                // LIMIT n gives exactly n rows, whereas Access's TOP n also returns rows tied with
                // the nth on the ORDER BY columns.
                result = "select " + top.Groups[1].Value + result.Substring(top.Length).TrimEnd().TrimEnd(';')
                    + " limit " + top.Groups[2].Value;
            }
            return result;
        }

        private static int NameEnd(string text, int start)
        {
            int end = start;
            while (end < text.Length && (char.IsLetterOrDigit(text[end]) || text[end] == '_'))
            {
                end++;
            }
            return end;
        }
    }
}
