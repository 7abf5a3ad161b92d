/*
 * Serializable finger-vein entity that BioTemplate.FingerVeinToBiotemplate reads for UserID, Pin,
 * DuressFlag, FingerID, Fv_ID_Index and the raw Template bytes; that conversion does not use Size
 * or UserCode.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// FingerVein:实体类 (指静脉)
    /// </summary>
    [Serializable]
    public class FingerVein
    {
        #region Model
        public int UserID { get; set; }
        public int FingerID { get; set; }
        public byte[] Template { get; set; }
        public int Size { get; set; }
        public int DuressFlag { get; set; }
        public string UserCode { get; set; }
        public string Pin { get; set; }
        public int Fv_ID_Index { get; set; }
        #endregion Model
    }
}
