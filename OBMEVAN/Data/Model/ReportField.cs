/*
 * Serializable record placing FieldName of TableName at position ShowIndex under CRId, with no
 * checks on any value.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// ReportField:实体类
    /// </summary>
    [Serializable]
    public class ReportField
    {
        #region Model
        public int CRId { get; set; }
        public string TableName { get; set; }
        public string FieldName { get; set; }
        public int ShowIndex { get; set; }
        #endregion Model
    }
}
