/*
 * Serializable entity for one logged action: its time, the acting user_id, the target as
 * content_type_id plus object_id with a text object_repr, an integer action_flag and a free-text
 * change message.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// action_log:实体类
    /// </summary>
    [Serializable]
    public class ActionLog
    {
        #region Model
        public int id { get; set; }
        public DateTime action_time { get; set; }
        public int user_id { get; set; }
        public int content_type_id { get; set; }
        public int object_id { get; set; }
        public string object_repr { get; set; }
        public int action_flag { get; set; }
        public string change_message { get; set; }
        #endregion Model
    }
}
