/*
 * Serializable department entity: id, name, SUPDEPTID and scheduling values, then create, change
 * and delete operator and time fields with status, code and type strings, an invalidate date, and
 * finally a run of short-typed settings. It holds data only; nothing here checks or links these
 * values.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// DEPARTMENTS:实体类
    /// </summary>
    [Serializable]
    public class Departments
    {
        #region Model
        public int DEPTID { get; set; }
        public string DEPTNAME { get; set; }
        public int SUPDEPTID { get; set; }
        public int MinAutoSchInterval { get; set; }
        public int DefaultSchId { get; set; }
        public string change_operator { get; set; }
        public DateTime change_time { get; set; }
        public string create_operator { get; set; }
        public DateTime create_time { get; set; }
        public string delete_operator { get; set; }
        public DateTime delete_time { get; set; }
        public int status { get; set; }
        public string code { get; set; }
        public string type { get; set; }
        public DateTime invalidate { get; set; }
        /// <summary>
        /// These settings are short rather than bool, so any short value can be stored and callers
        /// decide which values count as on.
        /// </summary>
        public short InheritParentSch { get; set; }
        public short InheritDeptSch { get; set; }
        public short InheritDeptSchClass { get; set; }
        public short AutoSchPlan { get; set; }
        public short InLate { get; set; }
        public short OutEarly { get; set; }
        public short InheritDeptRule { get; set; }
        public short RegisterOT { get; set; }
        public short ATT { get; set; }
        public short Holiday { get; set; }
        public short OverTime { get; set; }
        #endregion Model
    }
}
