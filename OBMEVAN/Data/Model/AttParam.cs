/*
 * Serializable name, type and value triple held as three strings, so any conversion of PARAVALUE
 * according to PARATYPE is left to callers.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// AttParam:实体类
    /// </summary>
    [Serializable]
    public class AttParam
    {
        #region Model
        public string PARANAME { get; set; }
        public string PARATYPE { get; set; }
        public string PARAVALUE { get; set; }
        #endregion Model
    }
}
