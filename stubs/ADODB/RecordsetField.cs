// Stand-in for the ADODB COM library (msado15.dll), which doesn't exist here: the Field object of
// its Recordset's Fields collection.
namespace ADODB
{
    /// <summary>
    /// One field of a Recordset's current row; assigning Value edits that row until Update.
    /// </summary>
    internal class RecordsetField : Field
    {
        private Recordset m_recordset;
        private int m_ordinal;

        internal RecordsetField(Recordset recordset, int ordinal)
        {
            m_recordset = recordset;
            m_ordinal = ordinal;
        }

        public string Name
        {
            get { return m_recordset.FieldName(m_ordinal); }
        }

        public object Value
        {
            get { return m_recordset.GetValue(m_ordinal); }
            set { m_recordset.SetValue(m_ordinal, value); }
        }
    }
}
