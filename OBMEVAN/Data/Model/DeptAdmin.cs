/*
 * Serializable link row that pairs a user_id with a dept_id under its own id; nothing here
 * prevents duplicate pairs.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// deptadmin:实体类
    /// </summary>
    [Serializable]
    public class DeptAdmin
    {
        #region Model
        public int id { get; set; }
        public int user_id { get; set; }
        public int dept_id { get; set; }
        #endregion Model
    }
}
