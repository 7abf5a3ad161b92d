/*
 * Serializable entity for one check record: a USERID and CHECKTIME with a text CHECKTYPE, integer
 * VERIFYCODE and WorkCode, a SENSORID, a memo, the device sn and a short UserExtFmt; it has no
 * logic or validation.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// CHECKINOUT:实体类
    /// </summary>
    [Serializable]
    public class CheckInOut
    {
        #region Model
        public int USERID { get; set; }
        public DateTime CHECKTIME { get; set; }
        public string CHECKTYPE { get; set; }
        public int VERIFYCODE { get; set; }
        public string SENSORID { get; set; }
        public string Memoinfo { get; set; }
        public int WorkCode { get; set; }
        public string sn { get; set; }
        public short UserExtFmt { get; set; }
        #endregion Model
    }
}
