/*
 * Holds one acc_timeseg row as serializable auto-properties. Each of the seven weekdays and three
 * holiday types has three start/end pairs, which gives 10 × 3 × 2 = 60 nullable DateTime slots.
 * Four integer ids follow, for TimeZone1 to TimeZone3 and a holiday time zone. The audit times are
 * nullable here too, unlike most other rows in this model.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// acc_timeseg:实体类
    /// </summary>
    [Serializable]
    public class AccTimeseg
    {
        #region Model
        public int id { get; set; }
        public string change_operator { get; set; }
        /// <summary>
        /// Being DateTime?, the audit times can stay null, whereas the plain DateTime fields in the
        /// other rows always hold a value.
        /// </summary>
        public DateTime? change_time { get; set; }
        public string create_operator { get; set; }
        public DateTime? create_time { get; set; }
        public string delete_operator { get; set; }
        public DateTime? delete_time { get; set; }
        public int status { get; set; }
        public string timeseg_name { get; set; }
        public string memo { get; set; }
        /// <summary>
        /// Each day holds three start/end pairs numbered 1 to 3. For example, sunday_start1 and
        /// sunday_end1 make the first Sunday range, and if all three pairs are set, Sunday has
        /// three ranges.
        /// </summary>
        public DateTime? sunday_start1 { get; set; }
        public DateTime? sunday_end1 { get; set; }
        public DateTime? sunday_start2 { get; set; }
        public DateTime? sunday_end2 { get; set; }
        public DateTime? sunday_start3 { get; set; }
        public DateTime? sunday_end3 { get; set; }
        public DateTime? monday_start1 { get; set; }
        public DateTime? monday_end1 { get; set; }
        public DateTime? monday_start2 { get; set; }
        public DateTime? monday_end2 { get; set; }
        public DateTime? monday_start3 { get; set; }
        public DateTime? monday_end3 { get; set; }
        public DateTime? tuesday_start1 { get; set; }
        public DateTime? tuesday_end1 { get; set; }
        public DateTime? tuesday_start2 { get; set; }
        public DateTime? tuesday_end2 { get; set; }
        public DateTime? tuesday_start3 { get; set; }
        public DateTime? tuesday_end3 { get; set; }
        public DateTime? wednesday_start1 { get; set; }
        public DateTime? wednesday_end1 { get; set; }
        public DateTime? wednesday_start2 { get; set; }
        public DateTime? wednesday_end2 { get; set; }
        public DateTime? wednesday_start3 { get; set; }
        public DateTime? wednesday_end3 { get; set; }
        public DateTime? thursday_start1 { get; set; }
        public DateTime? thursday_end1 { get; set; }
        public DateTime? thursday_start2 { get; set; }
        public DateTime? thursday_end2 { get; set; }
        public DateTime? thursday_start3 { get; set; }
        public DateTime? thursday_end3 { get; set; }
        public DateTime? friday_start1 { get; set; }
        public DateTime? friday_end1 { get; set; }
        public DateTime? friday_start2 { get; set; }
        public DateTime? friday_end2 { get; set; }
        public DateTime? friday_start3 { get; set; }
        public DateTime? friday_end3 { get; set; }
        public DateTime? saturday_start1 { get; set; }
        public DateTime? saturday_end1 { get; set; }
        public DateTime? saturday_start2 { get; set; }
        public DateTime? saturday_end2 { get; set; }
        public DateTime? saturday_start3 { get; set; }
        public DateTime? saturday_end3 { get; set; }
        /// <summary>
        /// The three holiday types use the same three-pair layout as the weekdays.
        /// </summary>
        public DateTime? holidaytype1_start1 { get; set; }
        public DateTime? holidaytype1_end1 { get; set; }
        public DateTime? holidaytype1_start2 { get; set; }
        public DateTime? holidaytype1_end2 { get; set; }
        public DateTime? holidaytype1_start3 { get; set; }
        public DateTime? holidaytype1_end3 { get; set; }
        public DateTime? holidaytype2_start1 { get; set; }
        public DateTime? holidaytype2_end1 { get; set; }
        public DateTime? holidaytype2_start2 { get; set; }
        public DateTime? holidaytype2_end2 { get; set; }
        public DateTime? holidaytype2_start3 { get; set; }
        public DateTime? holidaytype2_end3 { get; set; }
        public DateTime? holidaytype3_start1 { get; set; }
        public DateTime? holidaytype3_end1 { get; set; }
        public DateTime? holidaytype3_start2 { get; set; }
        public DateTime? holidaytype3_end2 { get; set; }
        public DateTime? holidaytype3_start3 { get; set; }
        public DateTime? holidaytype3_end3 { get; set; }
        /// <summary>
        /// These ids are non-nullable ints, so an id that is never assigned reads 0.
        /// </summary>
        public int TimeZone1Id { get; set; }
        public int TimeZone2Id { get; set; }
        public int TimeZone3Id { get; set; }
        public int TimeZoneHolidayId { get; set; }
        #endregion Model
    }
}
