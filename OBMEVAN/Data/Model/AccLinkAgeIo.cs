/*
 * Serializable acc_linkageio row that ties a named linkage on a device to a trigger option, input
 * and output addresses, an action type, a delay, and video link and channel numbers.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// acc_linkageio:实体类
    /// </summary>
    [Serializable]
    public class AccLinkAgeIo
    {
        #region Model
        public int id { get; set; }
        public string change_operator { get; set; }
        public DateTime change_time { get; set; }
        public string create_operator { get; set; }
        public DateTime create_time { get; set; }
        public string delete_operator { get; set; }
        /// <summary>
        /// delete_time is a string here, while change_time and create_time are DateTime.
        /// </summary>
        public string delete_time { get; set; }
        public int status { get; set; }
        public string linkage_name { get; set; }
        public int device_id { get; set; }
        public int trigger_opt { get; set; }
        /// <summary>
        /// Each _hide field is a separate int beside its address field; nothing here keeps the
        /// pairs in step.
        /// </summary>
        public int in_address_hide { get; set; }
        public int in_address { get; set; }
        public int out_type_hide { get; set; }
        public int out_address_hide { get; set; }
        public int out_address { get; set; }
        public int action_type { get; set; }
        public int delay_time { get; set; }
        public int video_linkageio_id { get; set; }
        public int lchannel_num { get; set; }
        #endregion Model
    }
}
