// Stand-in for SQL Server: the SQL Server type that a result column is sent as, taken from the
// SQLite column (its declared type, checked against the values it holds).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SqlServer
{
    public class ResultColumn
    {
        private enum Kind { Int, Bit, Float, DateTime, NVarChar, VarBinary }

        private Kind m_kind;
        private int m_size;   // bytes of an int column
        private bool m_max;   // nvarchar(max) / varbinary(max)

        public string Name { get; private set; }

        /// <summary>values as SQLite gives them, made into long, double, bool, DateTime, string or byte[] (null for NULL)</summary>
        public static object Normalize(object value)
        {
            if (value == null || value is DBNull) return null;
            if (value is bool || value is string || value is byte[] || value is DateTime) return value;
            if (value is double || value is float || value is decimal) return Convert.ToDouble(value, CultureInfo.InvariantCulture);
            if (value is Guid) return value.ToString();
            return Convert.ToInt64(value, CultureInfo.InvariantCulture);
        }

        /// <summary>describes column <paramref name="index"/> from its declared type and its (normalized) values</summary>
        public static ResultColumn Describe(string name, string declared, List<object[]> rows, int index)
        {
            ResultColumn c = new ResultColumn();
            c.Name = name ?? "";
            declared = (declared ?? "").ToUpperInvariant();

            bool any = false, allLong = true, allNum = true, allBit = true, allDate = true, allBytes = true, allBool = true;
            long min = 0, max = 0;
            int longest = 0;
            foreach (object[] row in rows)
            {
                object v = row[index];
                if (v == null) continue;
                any = true;
                if (v is bool) v = (bool)v ? 1L : 0L; else allBool = false;
                allLong &= v is long;
                allNum &= v is long || v is double;
                allBit &= v is long && ((long)v == 0 || (long)v == 1);
                allDate &= v is DateTime;
                allBytes &= v is byte[];
                if (v is long)
                {
                    min = Math.Min(min, (long)v);
                    max = Math.Max(max, (long)v);
                }
                if (v is byte[]) longest = Math.Max(longest, ((byte[])v).Length);
                if (v is string) longest = Math.Max(longest, ((string)v).Length);
            }

            // SQL Server types a column by its declaration alone, but here the values can overrule
            // it. A column declared INT that holds a text value fails allLong, passes none of the
            // later tests and goes out as text. A column with no declared type that holds only 0
            // and 1 as longs goes out as an int, and as a bit only when its values are bools.
            Kind? wanted = null;
            int size = 4;
            if (declared.Contains("BIT") || declared.Contains("BOOL")) wanted = Kind.Bit;
            else if (declared.Contains("INT"))
            {
                wanted = Kind.Int;
                size = declared.Contains("BIGINT") ? 8 : declared.Contains("SMALLINT") ? 2 : declared.Contains("TINYINT") ? 1 : 4;
            }
            else if (declared.Contains("REAL") || declared.Contains("FLOA") || declared.Contains("DOUB") || declared.Contains("DEC")
                || declared.Contains("NUM") || declared.Contains("MONEY")) wanted = Kind.Float;
            else if (declared.Contains("DATE") || declared.Contains("TIME")) wanted = Kind.DateTime;
            else if (declared.Contains("BLOB") || declared.Contains("BINARY") || declared.Contains("IMAGE") || declared.Contains("OLE")) wanted = Kind.VarBinary;
            else if (declared.Length > 0) wanted = Kind.NVarChar;

            if (!any)
            {
                c.m_kind = wanted ?? Kind.NVarChar;
            }
            else if (wanted == Kind.Bit && allBit) c.m_kind = Kind.Bit;
            else if (wanted == Kind.Int && allLong) c.m_kind = Kind.Int;
            else if (wanted == Kind.Float && allNum) c.m_kind = Kind.Float;
            else if (wanted == Kind.DateTime && allDate) c.m_kind = Kind.DateTime;
            else if (allBytes) c.m_kind = Kind.VarBinary;
            else if (wanted == Kind.NVarChar) c.m_kind = Kind.NVarChar;
            else if (allBool) c.m_kind = Kind.Bit;
            else if (allLong) c.m_kind = Kind.Int;
            else if (allNum) c.m_kind = Kind.Float;
            else if (allDate) c.m_kind = Kind.DateTime;
            else c.m_kind = Kind.NVarChar;

            // Unlike SQL Server, an integer column widens past its declared size when a value does
            // not fit. For example, a SMALLINT holding 70000 fails the short range check while
            // size is 2, so it goes out in 4 bytes.
            if (c.m_kind == Kind.Int)
            {
                if (!(min >= byte.MinValue && max <= byte.MaxValue) && size < 2) size = 2;
                if (!(min >= short.MinValue && max <= short.MaxValue) && size < 4) size = 4;
                if (!(min >= int.MinValue && max <= int.MaxValue)) size = 8;
                c.m_size = size;
            }
            if (c.m_kind == Kind.NVarChar)
            {
                foreach (object[] row in rows)
                {
                    if (row[index] != null)
                    {
                        row[index] = AsText(row[index]);
                        longest = Math.Max(longest, ((string)row[index]).Length);
                    }
                }
                // The length sent is either 8000 bytes or max, decided by the longest value, never
                // the declared length that SQL Server would report.
                c.m_max = longest > 4000;
            }
            if (c.m_kind == Kind.VarBinary)
            {
                c.m_max = longest > 8000;
            }
            return c;
        }

        private static string AsText(object v)
        {
            if (v is bool) return (bool)v ? "1" : "0";
            if (v is DateTime) return ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            if (v is double) return ((double)v).ToString("R", CultureInfo.InvariantCulture);
            if (v is byte[]) return "0x" + BitConverter.ToString((byte[])v).Replace("-", "");
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        public void WriteTypeInfo(TdsWriter w)
        {
            switch (m_kind)
            {
                case Kind.Int: w.Byte(0x26); w.Byte(m_size); break;
                case Kind.Bit: w.Byte(0x68); w.Byte(1); break;
                // DECIMAL, NUMERIC and MONEY columns go out here as 8-byte floats, where SQL
                // Server keeps them as exact decimal or money values.
                case Kind.Float: w.Byte(0x6D); w.Byte(8); break;
                // Columns declared DATE, TIME or DATETIME all go out as this one date-and-time
                // type, where SQL Server sends each as its own type.
                case Kind.DateTime: w.Byte(0x2A); w.Byte(7); break;
                case Kind.NVarChar: w.Byte(0xE7); w.UShort(m_max ? 0xFFFF : 8000); w.Bytes(TdsWriter.Collation); break;
                default: w.Byte(0xA5); w.UShort(m_max ? 0xFFFF : 8000); break;
            }
        }

        public void WriteValue(TdsWriter w, object v)
        {
            if (v is bool) v = (bool)v ? 1L : 0L;
            switch (m_kind)
            {
                case Kind.Int:
                    if (v == null) { w.Byte(0); return; }
                    long l = (long)v;
                    w.Byte(m_size);
                    if (m_size == 1) w.Byte((byte)l);
                    else if (m_size == 2) w.UShort((ushort)(short)l);
                    else if (m_size == 4) w.Int((int)l);
                    else w.Long(l);
                    return;
                case Kind.Bit:
                    if (v == null) { w.Byte(0); return; }
                    w.Byte(1);
                    w.Byte((long)v != 0 ? 1 : 0);
                    return;
                case Kind.Float:
                    if (v == null) { w.Byte(0); return; }
                    w.Byte(8);
                    w.Bytes(BitConverter.GetBytes(Convert.ToDouble(v, CultureInfo.InvariantCulture)));
                    return;
                case Kind.DateTime:
                    if (v == null) { w.Byte(0); return; }
                    DateTime d = (DateTime)v;
                    w.Byte(8);
                    long time = d.TimeOfDay.Ticks;
                    for (int i = 0; i < 5; i++) w.Byte((int)(time >> (8 * i)));
                    int days = (int)(d.Date.Ticks / TimeSpan.TicksPerDay);
                    for (int i = 0; i < 3; i++) w.Byte(days >> (8 * i));
                    return;
                case Kind.NVarChar:
                    WriteBytes(w, v == null ? null : Encoding.Unicode.GetBytes((string)v));
                    return;
                default:
                    WriteBytes(w, (byte[])v);
                    return;
            }
        }

        private void WriteBytes(TdsWriter w, byte[] b)
        {
            if (!m_max)
            {
                if (b == null) { w.UShort(0xFFFF); return; }
                w.UShort(b.Length);
                w.Bytes(b);
                return;
            }
            if (b == null) { w.Long(-1); return; }
            w.Long(b.Length);
            if (b.Length > 0)
            {
                w.Int(b.Length);
                w.Bytes(b);
            }
            w.Int(0);
        }
    }
}
