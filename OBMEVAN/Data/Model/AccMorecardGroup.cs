/*
 * Serializable acc_morecardgroup row linking a combination comb_id to a group_id, with the number
 * of openers required from that group.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// acc_morecardgroup:实体类
    /// </summary>
    [Serializable]
    public class AccMorecardGroup
    {
        #region Model
        /// <summary>
        /// id is a string here, unlike the int ids of the related multi-card set and group rows.
        /// </summary>
        public string id { get; set; }
        public string change_operator { get; set; }
        public DateTime change_time { get; set; }
        public string create_operator { get; set; }
        public DateTime create_time { get; set; }
        public string delete_operator { get; set; }
        public DateTime delete_time { get; set; }
        public int status { get; set; }
        public int comb_id { get; set; }
        public int group_id { get; set; }
        public int opener_number { get; set; }
        #endregion Model
    }
}
