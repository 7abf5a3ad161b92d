// Stand-in for the ADODB COM library (msado15.dll), which doesn't exist here: the Fields collection
// of its Recordset object.
using System.Collections;

namespace ADODB
{
    /// <summary>
    /// The fields of a Recordset's current row, by position or by name.
    /// </summary>
    internal class RecordsetFields : Fields
    {
        private Recordset m_recordset;

        internal RecordsetFields(Recordset recordset)
        {
            m_recordset = recordset;
        }

        public int Count
        {
            get { return m_recordset.FieldCount; }
        }

        public Field this[object Index]
        {
            get { return new RecordsetField(m_recordset, m_recordset.Ordinal(Index)); }
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < Count; i++) yield return this[i];
        }
    }
}
