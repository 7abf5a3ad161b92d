// Stand-in for SQL Server: reads the fields of one client message (TDS 7.4, little-endian)
// and the typed parameter values of an RPC call.
using System;
using System.IO;
using System.Text;

namespace SqlServer
{
    /// <summary>
    /// Walks one whole client message from a movable position, reading little-endian fields and
    /// length-prefixed UTF-16 strings. TypedValue turns each RPC parameter into a value SQLite can
    /// bind: integers become long, inexact numbers and money become double, text becomes string,
    /// binaries become byte[] and NULL becomes DBNull.
    /// </summary>
    public class TdsReader
    {
        private static readonly DateTime SqlBaseDate = new DateTime(1900, 1, 1);
        private readonly byte[] m_data;
        private int m_pos;

        public TdsReader(byte[] data)
        {
            m_data = data;
        }

        public int Position
        {
            get { return m_pos; }
            set { m_pos = value; }
        }

        public bool AtEnd
        {
            get { return m_pos >= m_data.Length; }
        }

        public byte Byte()
        {
            return m_data[m_pos++];
        }

        public ushort UShort()
        {
            ushort v = BitConverter.ToUInt16(m_data, m_pos);
            m_pos += 2;
            return v;
        }

        public int Int()
        {
            int v = BitConverter.ToInt32(m_data, m_pos);
            m_pos += 4;
            return v;
        }

        public long Long()
        {
            long v = BitConverter.ToInt64(m_data, m_pos);
            m_pos += 8;
            return v;
        }

        public byte[] Bytes(int count)
        {
            byte[] b = new byte[count];
            Buffer.BlockCopy(m_data, m_pos, b, 0, count);
            m_pos += count;
            return b;
        }

        public string Unicode(int chars)
        {
            string s = Encoding.Unicode.GetString(m_data, m_pos, chars * 2);
            m_pos += chars * 2;
            return s;
        }

        /// <summary>B_VARCHAR: a byte of length in characters, then UTF-16</summary>
        public string BVarChar()
        {
            return Unicode(Byte());
        }

        /// <summary>US_VARCHAR: two bytes of length in characters, then UTF-16</summary>
        public string UsVarChar()
        {
            return Unicode(UShort());
        }

        /// <summary>skips ALL_HEADERS (the transaction descriptor of each request)</summary>
        public void SkipAllHeaders()
        {
            int total = BitConverter.ToInt32(m_data, m_pos);
            m_pos += total;
        }

        /// <summary>reads one RPC parameter value: TYPE_INFO, then the value (DBNull for NULL)</summary>
        public object TypedValue()
        {
            byte type = Byte();
            switch (type)
            {
                case 0x1F: return DBNull.Value;                               // NULL
                case 0x30: return (long)Byte();                               // tinyint
                case 0x32: return Byte() != 0;                                // bit
                case 0x34: return (long)BitConverter.ToInt16(Bytes(2), 0);    // smallint
                case 0x38: return (long)Int();                                // int
                case 0x7F: return Long();                                     // bigint
                case 0x3B: return (double)BitConverter.ToSingle(Bytes(4), 0); // real
                case 0x3E: return BitConverter.ToDouble(Bytes(8), 0);         // float
                case 0x3D: return DateTimeValue(8);                           // datetime
                case 0x3A: return DateTimeValue(4);                           // smalldatetime
                case 0x3C: return MoneyValue(8);                              // money
                case 0x7A: return MoneyValue(4);                              // smallmoney
                case 0x26:                                                    // intN
                case 0x68:                                                    // bitN
                case 0x6D:                                                    // floatN
                case 0x6E:                                                    // moneyN
                case 0x6F:                                                    // datetimeN
                case 0x24:                                                    // uniqueidentifier
                    Byte();
                    return ByteLenValue(type);
                case 0x6A:                                                    // decimal
                case 0x6C:                                                    // numeric
                    Byte();
                    Byte();
                    byte scale = Byte();
                    return DecimalValue(scale);
                case 0x28:                                                    // date
                    return DateTime2Value(-1);
                case 0x2A:                                                    // datetime2
                    return DateTime2Value(Byte());
                case 0xA5:                                                    // varbinary
                case 0xAD:                                                    // binary
                    return BinaryValue(UShort());
                case 0xA7:                                                    // varchar
                case 0xAF:                                                    // char
                    {
                        ushort max = UShort();
                        Bytes(5);
                        byte[] b = BinaryValue(max) as byte[];
                        // The five skipped bytes are the collation. The text is decoded with code
                        // page 1252 whatever collation it names, where SQL Server uses that
                        // collation's code page.
                        return b == null ? (object)DBNull.Value : Encoding.GetEncoding(1252).GetString(b);
                    }
                case 0xE7:                                                    // nvarchar
                case 0xEF:                                                    // nchar
                    {
                        ushort max = UShort();
                        Bytes(5);
                        byte[] b = BinaryValue(max) as byte[];
                        return b == null ? (object)DBNull.Value : Encoding.Unicode.GetString(b);
                    }
                case 0x22:                                                    // image
                case 0x23:                                                    // text
                case 0x63:                                                    // ntext
                    {
                        Int();
                        if (type != 0x22)
                        {
                            Bytes(5);
                        }
                        int len = Int();
                        if (len < 0)
                        {
                            return DBNull.Value;
                        }
                        byte[] b = Bytes(len);
                        if (type == 0x22)
                        {
                            return b;
                        }
                        return type == 0x63 ? Encoding.Unicode.GetString(b) : Encoding.GetEncoding(1252).GetString(b);
                    }
                // Parameter types with no case here, such as time or datetimeoffset, throw
                // NotSupportedException, though SQL Server accepts them.
                default:
                    throw new NotSupportedException("parameter type 0x" + type.ToString("X2"));
            }
        }

        private object ByteLenValue(byte type)
        {
            int len = Byte();
            if (len == 0)
            {
                return DBNull.Value;
            }
            switch (type)
            {
                case 0x26:
                    if (len == 1) return (long)Byte();
                    if (len == 2) return (long)BitConverter.ToInt16(Bytes(2), 0);
                    if (len == 4) return (long)Int();
                    return Long();
                case 0x68:
                    return Byte() != 0;
                case 0x6D:
                    return len == 4 ? (double)BitConverter.ToSingle(Bytes(4), 0) : BitConverter.ToDouble(Bytes(8), 0);
                case 0x6E:
                    return MoneyValue(len);
                case 0x6F:
                    return DateTimeValue(len);
                default:
                    return new Guid(Bytes(16)).ToString();
            }
        }

        private object DateTimeValue(int len)
        {
            if (len == 4)
            {
                int sdays = UShort();
                int minutes = UShort();
                return SqlBaseDate.AddDays(sdays).AddMinutes(minutes);
            }
            int days = Int();
            uint ticks = (uint)Int();
            // 1/300 s, rounded to the millisecond as SqlDateTime does
            long ms = (long)(ticks / 0.3 + 0.5);
            return SqlBaseDate.AddDays(days).AddTicks(ms * TimeSpan.TicksPerMillisecond);
        }

        private object DateTime2Value(int scale)
        {
            int len = Byte();
            if (len == 0)
            {
                return DBNull.Value;
            }
            long time = 0;
            int timeLen = len - 3;
            for (int i = 0; i < timeLen; i++)
            {
                time |= (long)Byte() << (8 * i);
            }
            int days = Byte() | (Byte() << 8) | (Byte() << 16);
            DateTime value = DateTime.MinValue.AddDays(days);
            if (scale >= 0)
            {
                for (int i = scale; i < 7; i++)
                {
                    time *= 10;
                }
                value = value.AddTicks(time);
            }
            return value;
        }

        private object MoneyValue(int len)
        {
            long v;
            if (len == 4)
            {
                v = Int();
            }
            else
            {
                long hi = (uint)Int();
                long lo = (uint)Int();
                v = (hi << 32) | lo;
            }
            // Money is handed on as a double rather than the exact four-place decimal SQL Server
            // keeps.
            return (double)(v / 10000m);
        }

        private object DecimalValue(byte scale)
        {
            int len = Byte();
            if (len == 0)
            {
                return DBNull.Value;
            }
            byte sign = Byte();
            byte[] mag = Bytes(len - 1);
            int[] bits = new int[4];
            for (int i = 0; i < mag.Length && i < 12; i++)
            {
                bits[i / 4] |= mag[i] << (8 * (i % 4));
            }
            decimal d = new decimal(bits[0], bits[1], bits[2], sign == 0, scale);
            if (scale == 0 && d >= long.MinValue && d <= long.MaxValue)
            {
                return (long)d;
            }
            // A decimal with a scale, or one beyond the range of long, also becomes a double,
            // unlike SQL Server's exact decimal.
            return (double)d;
        }

        /// <summary>a value of a type with a two-byte length: 0xFFFF max length means PLP chunks</summary>
        private object BinaryValue(ushort max)
        {
            if (max != 0xFFFF)
            {
                ushort len = UShort();
                if (len == 0xFFFF)
                {
                    return DBNull.Value;
                }
                return Bytes(len);
            }
            ulong total = (ulong)Long();
            if (total == ulong.MaxValue)
            {
                return DBNull.Value;
            }
            MemoryStream ms = new MemoryStream();
            while (true)
            {
                int chunk = Int();
                if (chunk == 0)
                {
                    break;
                }
                ms.Write(m_data, m_pos, chunk);
                m_pos += chunk;
            }
            return ms.ToArray();
        }
    }
}
