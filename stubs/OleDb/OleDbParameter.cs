// Stand-in for System.Data.OleDb.OleDbParameter of the Access OLE DB provider (Mono's throws
// NotImplementedException even in the constructor). The name is only a label: OleDbCommand binds
// parameters by position. The value is converted to the parameter's OleDbType when the command runs.
using System.Data.Common;
using System.Globalization;

namespace System.Data.OleDb
{
    public sealed class OleDbParameter : DbParameter
    {
        private OleDbType m_oleDbType = OleDbType.VarWChar;
        private bool m_typeSet;
        private string m_name = "";
        private string m_sourceColumn = "";

        public OleDbParameter()
        {
        }

        public OleDbParameter(string name, OleDbType dataType)
        {
            m_name = name;
            OleDbType = dataType;
        }

        public OleDbParameter(string name, OleDbType dataType, int size)
            : this(name, dataType)
        {
            Size = size;
        }

        public OleDbType OleDbType
        {
            get { return m_oleDbType; }
            set { m_oleDbType = value; m_typeSet = true; }
        }

        public override DbType DbType
        {
            get
            {
                switch (m_oleDbType)
                {
                    case OleDbType.SmallInt: return DbType.Int16;
                    case OleDbType.Integer: return DbType.Int32;
                    case OleDbType.BigInt: return DbType.Int64;
                    // OleDbType.TinyInt reads back here as DbType.Byte, while the real class gives
                    // DbType.SByte for it.
                    case OleDbType.TinyInt: return DbType.Byte;
                    case OleDbType.Double: return DbType.Double;
                    case OleDbType.Date: return DbType.DateTime;
                    case OleDbType.Boolean: return DbType.Boolean;
                    case OleDbType.Binary: return DbType.Binary;
                    case OleDbType.VarChar:
                    case OleDbType.LongVarChar: return DbType.AnsiString;
                    default: return DbType.String;
                }
            }
            set
            {
                m_typeSet = true;
                // DbType.Date and DbType.DateTime both become OleDbType.Date here, and DbType.Byte
                // becomes TinyInt, while the real class maps them to DBDate, DBTimeStamp and
                // UnsignedTinyInt. A DbType with no case here, such as Guid or Decimal, falls to
                // VarWChar, while the real class picks Guid or Decimal.
                switch (value)
                {
                    case DbType.Int16: m_oleDbType = OleDbType.SmallInt; break;
                    case DbType.Int32: m_oleDbType = OleDbType.Integer; break;
                    case DbType.Int64: m_oleDbType = OleDbType.BigInt; break;
                    case DbType.Byte: m_oleDbType = OleDbType.TinyInt; break;
                    case DbType.Double: m_oleDbType = OleDbType.Double; break;
                    case DbType.Date:
                    case DbType.DateTime: m_oleDbType = OleDbType.Date; break;
                    case DbType.Boolean: m_oleDbType = OleDbType.Boolean; break;
                    case DbType.Binary: m_oleDbType = OleDbType.Binary; break;
                    case DbType.AnsiString: m_oleDbType = OleDbType.VarChar; break;
                    default: m_oleDbType = OleDbType.VarWChar; break;
                }
            }
        }

        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;

        public override bool IsNullable { get; set; }

        public override string ParameterName
        {
            get { return m_name; }
            set { m_name = value ?? ""; }
        }

        public override int Size { get; set; }

        public override string SourceColumn
        {
            get { return m_sourceColumn; }
            set { m_sourceColumn = value ?? ""; }
        }

        public override bool SourceColumnNullMapping { get; set; }

        public override object Value { get; set; }

        public override void ResetDbType()
        {
            m_oleDbType = OleDbType.VarWChar;
            m_typeSet = false;
        }

        /// <summary>
        /// The value as the provider hands it to the engine: coerced to the parameter's type (a
        /// parameter given no type keeps its value's own), null and DBNull as NULL.
        /// </summary>
        internal object EngineValue()
        {
            object value = Value;
            if (value == null || value == DBNull.Value)
            {
                return DBNull.Value;
            }
            if (!m_typeSet)
            {
                return value;
            }
            switch (m_oleDbType)
            {
                case OleDbType.SmallInt: return Convert.ToInt16(value, CultureInfo.CurrentCulture);
                case OleDbType.Integer: return Convert.ToInt32(value, CultureInfo.CurrentCulture);
                case OleDbType.BigInt: return Convert.ToInt64(value, CultureInfo.CurrentCulture);
                case OleDbType.TinyInt: return Convert.ToByte(value, CultureInfo.CurrentCulture);
                case OleDbType.Double: return Convert.ToDouble(value, CultureInfo.CurrentCulture);
                case OleDbType.Date: return Convert.ToDateTime(value, CultureInfo.CurrentCulture);
                case OleDbType.Boolean: return Convert.ToBoolean(value, CultureInfo.CurrentCulture);
                case OleDbType.Binary: return value;
                case OleDbType.VarChar:
                case OleDbType.LongVarChar:
                case OleDbType.VarWChar: return Convert.ToString(value, CultureInfo.CurrentCulture);
                default: return value;
            }
        }
    }
}
