// Stand-in for SQL Server: writes the tokens of a server reply (TDS 7.4): ENVCHANGE, LOGINACK,
// ERROR, COLMETADATA/ROW (column types from ResultColumn), RETURNSTATUS and DONE.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SqlServer
{
    public class TdsWriter
    {
        public const byte Done = 0xFD;
        public const byte DoneProc = 0xFE;
        public const byte DoneInProc = 0xFF;
        public const ushort DoneMore = 0x01;
        public const ushort DoneError = 0x02;
        public const ushort DoneCount = 0x10;
        public const ushort DoneAttention = 0x20;

        /// <summary>collation sent with every character column: LCID 0x0409, case-insensitive, code page 1252</summary>
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        private readonly MemoryStream m_buffer = new MemoryStream();

        public int Length
        {
            get { return (int)m_buffer.Length; }
        }

        public byte[] ToArray()
        {
            return m_buffer.ToArray();
        }

        public void Byte(int v)
        {
            m_buffer.WriteByte((byte)v);
        }

        public void UShort(int v)
        {
            Bytes(BitConverter.GetBytes((ushort)v));
        }

        public void Int(int v)
        {
            Bytes(BitConverter.GetBytes(v));
        }

        public void Long(long v)
        {
            Bytes(BitConverter.GetBytes(v));
        }

        public void Bytes(byte[] b)
        {
            m_buffer.Write(b, 0, b.Length);
        }

        public void BVarChar(string s)
        {
            Byte(s.Length);
            Bytes(Encoding.Unicode.GetBytes(s));
        }

        public void UsVarChar(string s)
        {
            UShort(s.Length);
            Bytes(Encoding.Unicode.GetBytes(s));
        }

        #region tokens

        /// <summary>ENVCHANGE with text values (database, language, packet size)</summary>
        public void EnvChange(int type, string newValue, string oldValue)
        {
            Byte(0xE3);
            UShort(1 + 1 + newValue.Length * 2 + 1 + oldValue.Length * 2);
            Byte(type);
            BVarChar(newValue);
            BVarChar(oldValue);
        }

        /// <summary>ENVCHANGE with binary values (collation, begin/commit/rollback of a transaction)</summary>
        public void EnvChange(int type, byte[] newValue, byte[] oldValue)
        {
            Byte(0xE3);
            UShort(1 + 1 + newValue.Length + 1 + oldValue.Length);
            Byte(type);
            Byte(newValue.Length);
            Bytes(newValue);
            Byte(oldValue.Length);
            Bytes(oldValue);
        }

        public void LoginAck(string progName)
        {
            Byte(0xAD);
            UShort(1 + 4 + 1 + progName.Length * 2 + 4);
            Byte(1);                                  // T-SQL
            Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 }); // TDS 7.4
            BVarChar(progName);
            Bytes(new byte[] { 11, 0, 0, 0 });
        }

        public void Error(int number, int state, int severity, string message)
        {
            string server = "127.0.0.1";
            Byte(0xAA);
            UShort(4 + 1 + 1 + 2 + message.Length * 2 + 1 + server.Length * 2 + 1 + 4);
            Int(number);
            Byte(state);
            Byte(severity);
            UsVarChar(message);
            BVarChar(server);
            BVarChar("");
            Int(1);
        }

        public void ReturnStatus(int value)
        {
            Byte(0x79);
            Int(value);
        }

        public void DoneToken(byte token, ushort status, ushort command, long rows)
        {
            Byte(token);
            UShort(status);
            UShort(command);
            Long(rows);
        }

        /// <summary>COLMETADATA then one ROW per row</summary>
        public void ResultSet(List<ResultColumn> columns, List<object[]> rows)
        {
            Byte(0x81);
            UShort(columns.Count);
            foreach (ResultColumn c in columns)
            {
                // Every column gets user type 0 and the same flags here, whatever ResultColumn
                // holds; SQL Server sends each column's own.
                Int(0);        // user type
                UShort(0x0009); // nullable, updatable unknown
                c.WriteTypeInfo(this);
                BVarChar(c.Name);
            }
            foreach (object[] row in rows)
            {
                Byte(0xD1);
                for (int i = 0; i < columns.Count; i++)
                {
                    columns[i].WriteValue(this, row[i]);
                }
            }
        }

        #endregion
    }
}
