/*
 * Serializable entity for one alarm record: the operator, the enroll number, the log time, the
 * machine alias and an integer AlarmType, all stored exactly as given.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// AlarmLog:实体类
    /// </summary>
    [Serializable]
    public class AlarmLog
    {
        #region Model
        public int ID { get; set; }
        public string Operator { get; set; }
        public string EnrollNumber { get; set; }
        public DateTime LogTime { get; set; }
        public string MachineAlias { get; set; }
        public int AlarmType { get; set; }
        #endregion Model
    }
}
