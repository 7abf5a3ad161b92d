/*
 * Serializable acc_interlock row holding audit fields, a status, the device_id, an InterlockType
 * and four boolean mode flags.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// acc_interlock:实体类
    /// </summary>
    [Serializable]
    public class AccInterlock
    {
        #region Model
        public int id { get; set; }
        public string change_operator { get; set; }
        /// <summary>
        /// change_time is an int while create_time and delete_time are DateTime, so it cannot be
        /// assigned directly from a DateTime.
        /// </summary>
        public int change_time { get; set; }
        public string create_operator { get; set; }
        public DateTime create_time { get; set; }
        public string delete_operator { get; set; }
        public DateTime delete_time { get; set; }
        public int status { get; set; }
        public int InterlockType { get; set; }
        public int device_id { get; set; }
        public bool one_mode { get; set; }
        public bool two_mode { get; set; }
        public bool three_mode { get; set; }
        public bool four_mode { get; set; }
        #endregion Model
    }
}
