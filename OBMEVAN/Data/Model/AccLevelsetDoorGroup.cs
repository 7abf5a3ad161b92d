/*
 * Serializable acc_levelset_door_group row that links a level set to a door, the door's device,
 * and a level time segment.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// acc_levelset_door_group:实体类
    /// </summary>
    [Serializable]
    public class AccLevelsetDoorGroup
    {
        #region Model
        public int id { get; set; }
        public int acclevelset_id { get; set; }
        public int accdoor_id { get; set; }
        public int accdoor_no_exp { get; set; }
        public int accdoor_device_id { get; set; }
        public int level_timeseg_id { get; set; }
        #endregion Model
    }
}
