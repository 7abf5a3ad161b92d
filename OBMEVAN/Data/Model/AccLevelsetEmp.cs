/*
 * Serializable join row that pairs an acclevelset_id with an employee_id.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// acc_levelset_emp:实体类
    /// </summary>
    [Serializable]
    public class AccLevelsetEmp
    {
        #region Model
        public int id { get; set; }
        public int acclevelset_id { get; set; }
        public int employee_id { get; set; }
        #endregion Model
    }
}
