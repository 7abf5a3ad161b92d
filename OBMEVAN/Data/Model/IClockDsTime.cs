/*
 * Serializable entity for a named dst setting: create, change and delete operator and time fields
 * with status, dst_name, an integer mode, and start and end values.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// iclock_dstime:实体类
    /// </summary>
    [Serializable]
    public class IClockDsTime
    {
        #region Model
        public int id { get; set; }
        public string change_operator { get; set; }
        public DateTime change_time { get; set; }
        public string create_operator { get; set; }
        public DateTime create_time { get; set; }
        public string delete_operator { get; set; }
        public DateTime delete_time { get; set; }
        public int status { get; set; }
        public string dst_name { get; set; }
        public int mode { get; set; }
        /// <summary>
        /// start_time and end_time are strings, not DateTime, so any parsing or format rule lies
        /// with callers.
        /// </summary>
        public string start_time { get; set; }
        public string end_time { get; set; }
        #endregion Model
    }
}
