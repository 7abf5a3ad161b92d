/*
 * Serializable acc_monitor_log row for one event. It records the event time, pin and card number,
 * the device by id, serial and name, a verification value, a state, and the event type and point.
 * A description sits beside the audit fields.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// acc_monitor_log:实体类
    /// </summary>
    [Serializable]
    public class AccMonitorLog
    {
        #region Model
        public int id { get; set; }
        public string change_operator { get; set; }
        public string description { get; set; }
        public DateTime change_time { get; set; }
        public string create_operator { get; set; }
        public DateTime create_time { get; set; }
        public string delete_operator { get; set; }
        public DateTime delete_time { get; set; }
        public int status { get; set; }
        public int log_tag { get; set; }
        /// <summary>
        /// time is the event's own timestamp, kept apart from the create_time and change_time audit
        /// fields.
        /// </summary>
        public DateTime time { get; set; }
        public string pin { get; set; }
        public string card_no { get; set; }
        public int device_id { get; set; }
        /// <summary>
        /// device_sn and device_name are stored as text beside device_id, so a log row carries them
        /// without looking up the device.
        /// </summary>
        public string device_sn { get; set; }
        public string device_name { get; set; }
        public int verified { get; set; }
        public int state { get; set; }
        public int event_type { get; set; }
        public int event_point_type { get; set; }
        public int event_point_id { get; set; }
        public string event_point_name { get; set; }
        #endregion Model
    }
}
