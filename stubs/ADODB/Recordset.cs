// Stand-in for the ADODB COM library (msado15.dll), which doesn't exist here: its Recordset object,
// with the members the bulk writes and DbHelperADODB call. Open reads every row of the table or
// query through the Connection's ADO.NET connection; AddNew or a field assignment starts an edit of
// a buffered row, and Update writes it at once: an INSERT of the assigned fields, or an UPDATE of
// them that finds the row by its key as read (by all its read values where the provider reports no
// key).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;

namespace ADODB
{
    /// <summary>
    /// The rows of a table or query, with a current row that can be read, edited or appended.
    /// </summary>
    public class Recordset
    {
        private Connection m_connection = null;
        private string m_table = null;
        private LockTypeEnum m_lockType = LockTypeEnum.adLockReadOnly;
        private List<string> m_names = null;
        private List<string> m_keys = null;
        private List<object[]> m_rows = null;
        private int m_position = 0;
        private bool m_bof = true;

        /// <summary>
        /// The row being edited (null when none), whether it is a new one, and which fields were
        /// assigned.
        /// </summary>
        private object[] m_edit = null;
        private bool m_editNew = false;
        private bool[] m_changed = null;

        /// <summary>
        /// Options 2 (adCmdTable) opens the table named by Source; otherwise Source is SQL, whose
        /// FROM names the table that edits go to. Every row is read at once, so RecordCount is real
        /// for each cursor type.
        /// </summary>
        public void Open(object Source, object ActiveConnection, CursorTypeEnum CursorType = CursorTypeEnum.adOpenUnspecified,
            LockTypeEnum LockType = LockTypeEnum.adLockUnspecified, int Options = -1)
        {
            if (m_rows != null) throw Connection.AdoError(0x800A0E79, "Operation is not allowed when the object is open.");
            Connection conn = ActiveConnection as Connection;
            if (conn == null || conn.State == (int)ObjectStateEnum.adStateClosed)
                throw Connection.AdoError(0x800A0E7D, "The connection cannot be used to perform this operation. It is either closed or invalid in this context.");

            string source = Convert.ToString(Source);
            bool table = Options != -1 && (Options & (int)CommandTypeEnum.adCmdTable) != 0;
            string sql = table ? "select * from " + source : source;
            using (DbCommand cmd = conn.CreateCommand(sql))
            using (DbDataReader reader = cmd.ExecuteReader())
            {
                Fill(conn, reader, sql, LockType);
            }
        }

        /// <summary>
        /// Reads the names, key and rows of a result.
        /// </summary>
        internal void Fill(Connection conn, DbDataReader reader, string sql, LockTypeEnum lockType)
        {
            m_connection = conn;
            m_lockType = lockType;
            Match from = Regex.Match(sql, @"\bfrom\s+\[?(\w+)\]?", RegexOptions.IgnoreCase);
            m_table = from.Success ? from.Groups[1].Value : null;
            m_names = new List<string>();
            for (int i = 0; i < reader.FieldCount; i++) m_names.Add(reader.GetName(i));
            m_keys = KeyColumns(reader);
            m_rows = new List<object[]>();
            while (reader.Read())
            {
                object[] row = new object[reader.FieldCount];
                reader.GetValues(row);
                m_rows.Add(row);
            }
            m_position = 0;
            m_bof = m_rows.Count == 0;
            m_edit = null;
        }

        /// <summary>
        /// The key columns the provider reports for the result; none if it reports none.
        /// </summary>
        private static List<string> KeyColumns(DbDataReader reader)
        {
            List<string> keys = new List<string>();
            DataTable schema;
            try
            {
                schema = reader.GetSchemaTable();
            }
            catch (NotSupportedException)
            {
                return keys;
            }
            catch (NotImplementedException)
            {
                return keys;
            }
            if (schema == null || !schema.Columns.Contains("IsKey")) return keys;
            foreach (DataRow dr in schema.Rows)
            {
                if (dr["IsKey"] is bool && (bool)dr["IsKey"]) keys.Add(Convert.ToString(dr["ColumnName"]));
            }
            return keys;
        }

        public int State
        {
            get { return m_rows == null ? (int)ObjectStateEnum.adStateClosed : (int)ObjectStateEnum.adStateOpen; }
        }

        public int RecordCount
        {
            get { CheckOpen(); return m_rows.Count; }
        }

        public bool BOF
        {
            get { CheckOpen(); return m_bof; }
        }

        public bool EOF
        {
            get { CheckOpen(); return m_position >= m_rows.Count; }
        }

        public Fields Fields
        {
            get { return new RecordsetFields(this); }
        }

        public void MoveNext()
        {
            CheckOpen();
            if (m_position >= m_rows.Count) throw Connection.AdoError(0x800A0BCD, "Either BOF or EOF is True, or the current record has been deleted. Requested operation requires a current record.");
            m_position++;
            m_bof = false;
        }

        /// <summary>
        /// Starts a blank new row (the form with Missing arguments).
        /// </summary>
        public void AddNew(object FieldList, object Values)
        {
            CheckUpdatable();
            m_edit = new object[m_names.Count];
            for (int i = 0; i < m_edit.Length; i++) m_edit[i] = DBNull.Value;
            m_changed = new bool[m_names.Count];
            m_editNew = true;
        }

        /// <summary>
        /// Writes the row being edited to the table (the Missing-argument form).
        /// </summary>
        public void Update(object Fields, object Values)
        {
            CheckUpdatable();
            if (m_edit == null) return;

            List<object> values = new List<object>();
            StringBuilder sql = new StringBuilder();
            if (m_editNew)
            {
                StringBuilder marks = new StringBuilder();
                for (int i = 0; i < m_names.Count; i++)
                {
                    if (!m_changed[i]) continue;
                    sql.Append(values.Count == 0 ? "" : ",").Append("[").Append(m_names[i]).Append("]");
                    marks.Append(values.Count == 0 ? "" : ",").Append("@p").Append(values.Count);
                    values.Add(m_edit[i]);
                }
                sql.Insert(0, "insert into [" + m_table + "] (").Append(") values (").Append(marks).Append(")");
            }
            else
            {
                object[] row = m_rows[m_position];
                sql.Append("update [").Append(m_table).Append("] set ");
                for (int i = 0; i < m_names.Count; i++)
                {
                    if (!m_changed[i]) continue;
                    sql.Append(values.Count == 0 ? "" : ",").Append("[").Append(m_names[i]).Append("]=@p").Append(values.Count);
                    values.Add(m_edit[i]);
                }
                if (values.Count == 0)
                {
                    m_edit = null;
                    return;
                }
                string and = " where ";
                for (int i = 0; i < m_names.Count; i++)
                {
                    if (m_keys.Count > 0 ? !m_keys.Contains(m_names[i]) : row[i] is byte[]) continue;
                    sql.Append(and).Append("[").Append(m_names[i]).Append("]");
                    and = " and ";
                    if (row[i] == null || row[i] is DBNull)
                    {
                        sql.Append(" is null");
                        continue;
                    }
                    sql.Append("=@p").Append(values.Count);
                    values.Add(row[i]);
                }
            }

            using (DbCommand cmd = m_connection.CreateCommand(sql.ToString()))
            {
                for (int i = 0; i < values.Count; i++)
                {
                    DbParameter p = cmd.CreateParameter();
                    p.ParameterName = "@p" + i;
                    object v = values[i] ?? DBNull.Value;
                    p.Value = v is Enum ? Convert.ChangeType(v, Enum.GetUnderlyingType(v.GetType())) : v;
                    cmd.Parameters.Add(p);
                }
                int rows = cmd.ExecuteNonQuery();
                if (!m_editNew && rows != 1)
                    throw Connection.AdoError(0x80040E38, "Row cannot be located for updating. Some values may have been changed since it was last read.");
            }

            if (m_editNew)
            {
                m_rows.Add(m_edit);
                m_position = m_rows.Count - 1;
                m_bof = false;
            }
            else
            {
                m_rows[m_position] = m_edit;
            }
            m_edit = null;
        }

        public void Close()
        {
            CheckOpen();
            m_rows = null;
            m_edit = null;
            m_connection = null;
        }

        /// <summary>
        /// The ordinal of a field given by position or by name (names match case-insensitively).
        /// </summary>
        internal int Ordinal(object index)
        {
            CheckOpen();
            string name = index as string;
            int ordinal = -1;
            if (name != null)
            {
                ordinal = m_names.FindIndex(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            }
            else if (index is IConvertible)
            {
                ordinal = Convert.ToInt32(index);
            }
            if (ordinal < 0 || ordinal >= m_names.Count)
                throw Connection.AdoError(0x800A0CC1, "Item cannot be found in the collection corresponding to the requested name or ordinal.");
            return ordinal;
        }

        internal int FieldCount
        {
            get { CheckOpen(); return m_names.Count; }
        }

        internal string FieldName(int ordinal)
        {
            return m_names[ordinal];
        }

        /// <summary>
        /// The field's value in the row being edited, or else in the current row.
        /// </summary>
        internal object GetValue(int ordinal)
        {
            if (m_edit != null) return m_edit[ordinal];
            CheckCurrent();
            return m_rows[m_position][ordinal];
        }

        /// <summary>
        /// Assigning a field of the current row starts its edit.
        /// </summary>
        internal void SetValue(int ordinal, object value)
        {
            CheckUpdatable();
            if (m_edit == null)
            {
                CheckCurrent();
                m_edit = (object[])m_rows[m_position].Clone();
                m_changed = new bool[m_names.Count];
                m_editNew = false;
            }
            m_edit[ordinal] = value ?? DBNull.Value;
            m_changed[ordinal] = true;
        }

        private void CheckOpen()
        {
            if (m_rows == null) throw Connection.AdoError(0x800A0E78, "Operation is not allowed when the object is closed.");
        }

        private void CheckCurrent()
        {
            if (m_bof || m_position >= m_rows.Count)
                throw Connection.AdoError(0x800A0BCD, "Either BOF or EOF is True, or the current record has been deleted. Requested operation requires a current record.");
        }

        private void CheckUpdatable()
        {
            CheckOpen();
            if (m_lockType == LockTypeEnum.adLockReadOnly || m_lockType == LockTypeEnum.adLockUnspecified || m_table == null)
                throw Connection.AdoError(0x800A0CB3, "Current Recordset does not support updating. This may be a limitation of the provider, or of the selected locktype.");
        }
    }
}
