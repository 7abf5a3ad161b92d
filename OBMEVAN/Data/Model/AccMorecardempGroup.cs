/*
 * Serializable acc_morecardempgroup row holding a group's name, memo and Acount, together with the
 * audit fields and status.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// acc_morecardempgroup:实体类
    /// </summary>
    [Serializable]
    public class AccMorecardempGroup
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
        public string group_name { get; set; }
        public string memo { get; set; }
        public int Acount { get; set; }
        /// <summary>
        /// StdGroupNo, StdGroupTz, StdGroupVT and StdValidOnHoliday are plain properties with no
        /// link to the fields above them.
        /// </summary>
        public int StdGroupNo { get; set; }
        public int StdGroupTz { get; set; }
        public int StdGroupVT { get; set; }
        public bool StdValidOnHoliday { get; set; }
        #endregion Model
    }
}
