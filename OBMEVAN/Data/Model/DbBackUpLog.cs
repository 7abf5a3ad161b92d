/*
 * Serializable entity for one backup log row: create, change and delete operator and time fields
 * with status, then user_id, starttime, a boolean imflag and a string successflag.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// dbbackuplog:实体类
    /// </summary>
    [Serializable]
    public class DbBackUpLog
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
        public int user_id { get; set; }
        public DateTime starttime { get; set; }
        /// <summary>
        /// imflag is a bool while successflag is a string, so callers read and compare the two
        /// flags in different ways.
        /// </summary>
        public bool imflag { get; set; }
        public string successflag { get; set; }
        #endregion Model
    }
}
