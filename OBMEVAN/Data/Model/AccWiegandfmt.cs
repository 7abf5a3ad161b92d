/*
 * Serializable entity for a named Wiegand format: create, change and delete operator and time
 * fields plus status, then wiegand_count and four start/count integer pairs for odd, even, cid and
 * comp; it has no logic or checks.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// acc_wiegandfmt:实体类
    /// </summary>
    [Serializable]
    public class AccWiegandfmt
    {
        #region Model
        public int id { get; set; }
        public string change_operator { get; set; }
        public DateTime change_time { get; set; }
        public string create_operator { get; set; }
        public DateTime create_time { get; set; }
        public string delete_operator { get; set; }
        /// <summary>
        /// delete_time is a non-nullable DateTime, so a row that was never deleted still holds a
        /// value, DateTime.MinValue if it was never set.
        /// </summary>
        public DateTime delete_time { get; set; }
        public int status { get; set; }
        public string wiegand_name { get; set; }
        public int wiegand_count { get; set; }
        public int odd_start { get; set; }
        public int odd_count { get; set; }
        public int even_start { get; set; }
        public int even_count { get; set; }
        public int cid_start { get; set; }
        public int cid_count { get; set; }
        public int comp_start { get; set; }
        public int comp_count { get; set; }
        #endregion Model
    }
}
