/*
 * Holds one acc_door row as serializable auto-properties: audit fields and status, the owning
 * device_id and door_no, lock and sensor timings, reader and Wiegand settings, passwords, map
 * placement and normal-open flags. The last four properties are, per their comments, used only for
 * offline devices and are not written to the database.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// acc_door:实体类
    /// </summary>
    [Serializable]
    public class AccDoor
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
        public int device_id { get; set; }
        public int door_no { get; set; }
        public string door_name { get; set; }
        public int lock_delay { get; set; }
        public bool back_lock { get; set; }
        public int sensor_delay { get; set; }
        public int opendoor_type { get; set; }
        public int inout_state { get; set; }
        public int lock_active_id { get; set; }
        public int long_open_id { get; set; }
        /// <summary>
        /// wiegand_fmt_id and wiegand_fmt_out_id are two separate format references, sitting beside
        /// wiegandInType and wiegandOutType.
        /// </summary>
        public int wiegand_fmt_id { get; set; }
        public int card_intervaltime { get; set; }
        public int reader_type { get; set; }
        public bool is_att { get; set; }
        public string force_pwd { get; set; }
        public string supper_pwd { get; set; }
        public int door_sensor_status { get; set; }
        public int map_id { get; set; }
        public int duration_apb { get; set; }
        public int readerIOState { get; set; }
        public int open_door_delay { get; set; }
        /// <summary>
        /// These three normal-open booleans are independent properties, so a caller must set each
        /// one.
        /// </summary>
        public bool door_normal_open { get; set; }
        public bool enable_normal_open { get; set; }
        public bool disenable_normal_open { get; set; }
        public int wiegandInType { get; set; }
        public int wiegandOutType { get; set; }
        public int wiegand_fmt_out_id { get; set; }
        public int SRBOn { get; set; }
        public int ManualCtlMode { get; set; }
        public int ERRTimes { get; set; }
        public int DoorSensorTimeout { get; set; }
        /// <summary>
        /// 常开时间段 (脱机设备, 不存库)
        /// </summary>
        public int NormalOpenTZ { get; set; }
        /// <summary>
        /// 开门组的时间段 (脱机设备, 不存库)
        /// </summary>
        public int GroupTZ1 { get; set; }
        /// <summary>
        /// GroupTZ2 and GroupTZ3 have no summary of their own; the note above GroupTZ1 documents
        /// only that property.
        /// </summary>
        public int GroupTZ2 { get; set; }
        public int GroupTZ3 { get; set; }
        #endregion Model
    }
}
