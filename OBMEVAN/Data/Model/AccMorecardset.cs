/*
 * Serializable acc_morecardset row that names a card combination for a door_id and gives it a
 * CombNo.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// acc_morecardset:实体类
    /// </summary>
    [Serializable]
    public class AccMorecardset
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
        public int door_id { get; set; }
        public string comb_name { get; set; }
        public int CombNo { get; set; }
        #endregion Model
    }
}
