/*
 * Serializable acc_holidays row holding a holiday's name, type, start and end dates, a
 * yearly-repeat setting, a memo, and the HolidayNo and HolidayTZ numbers.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// acc_holidays:实体类
    /// </summary>
    [Serializable]
    public class AccHolidays
    {
        #region Model
        /// <summary>
        /// id is a string here, while most rows in this model use int ids.
        /// </summary>
        public string id { get; set; }
        public string change_operator { get; set; }
        public DateTime change_time { get; set; }
        public string create_operator { get; set; }
        public DateTime create_time { get; set; }
        public string delete_operator { get; set; }
        public DateTime delete_time { get; set; }
        public int status { get; set; }
        public string holiday_name { get; set; }
        public int holiday_type { get; set; }
        public DateTime start_date { get; set; }
        public DateTime end_date { get; set; }
        /// <summary>
        /// loop_by_year is an int, not a bool, so values other than 0 and 1 can be stored.
        /// </summary>
        public int loop_by_year { get; set; }
        public string memo { get; set; }
        public int HolidayNo { get; set; }
        public int HolidayTZ { get; set; }
        #endregion Model
    }
}
