/*
 * Serializable acc_mapdoorpos row placing a door on a map through map_door_id and map_id, with
 * integer width, left and top.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// acc_mapdoorpos:实体类
    /// </summary>
    [Serializable]
    public class AccMapdoorpos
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
        public int map_door_id { get; set; }
        public int map_id { get; set; }
        public int width { get; set; }
        /// <summary>
        /// left and top give the position together with width; this class has no height field.
        /// </summary>
        public int left { get; set; }
        public int top { get; set; }
        #endregion Model
    }
}
