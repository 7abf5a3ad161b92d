/*
 * Serializable record of one door's Wiegand settings, split into Out* fields for output and In*
 * fields for input. Formats are strings; every other value is an int with no range check here.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// STD_WiegandFmt:实体类
    /// </summary>
    [Serializable]
    public class STD_WiegandFmt
    {
        #region Model
        public int Id { get; set; }
        public int DoorId { get; set; }
        public string OutWiegandFmt { get; set; }
        public int OutFailureId { get; set; }
        public int OutAreaCode { get; set; }
        public int OutPulseWidth { get; set; }
        public int OutPulseInterval { get; set; }
        public int OutContent { get; set; }
        public string InWiegandFmt { get; set; }
        public int InBitCount { get; set; }
        public int InPulseWidth { get; set; }
        public int InPulseInterval { get; set; }
        public int InContent { get; set; }
        #endregion Model
    }
}
