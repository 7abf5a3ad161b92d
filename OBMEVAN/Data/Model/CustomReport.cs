/*
 * Serializable entity holding a report's integer Id, its name and a free-text memo, with no
 * behavior.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// CustomReport:实体类
    /// </summary>
    [Serializable]
    public class CustomReport
    {
        #region Model
        public int Id { get; set; }
        public string ReportName { get; set; }
        public string Memo { get; set; }
        #endregion Model
    }
}
