/*
 * Serializable entity for a device command: create, change and delete operator and time fields
 * with status, the SN_id and CmdOperate_id keys, the command text, its commit, transfer and over
 * times, an integer return code with return text, and a CmdImmediately flag.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// devcmds:实体类
    /// </summary>
    [Serializable]
    public class DevCmds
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
        public int SN_id { get; set; }
        public int CmdOperate_id { get; set; }
        public string CmdContent { get; set; }
        /// <summary>
        /// These three times are non-nullable, so an unset time reads as DateTime.MinValue, not
        /// null.
        /// </summary>
        public DateTime CmdCommitTime { get; set; }
        public DateTime CmdTransTime { get; set; }
        public DateTime CmdOverTime { get; set; }
        public int CmdReturn { get; set; }
        public string CmdReturnContent { get; set; }
        public bool CmdImmediately { get; set; }
        #endregion Model
    }
}
