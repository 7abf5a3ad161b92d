/*
 * Serializable join row that pairs an accfirstopen_id with an employee_id.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// acc_firstopen_emp:实体类
    /// </summary>
    [Serializable]
    public class AccFirstOpenEmp
    {
        #region Model
        public int id { get; set; }
        public int accfirstopen_id { get; set; }
        public int employee_id { get; set; }
        #endregion Model
    }
}
