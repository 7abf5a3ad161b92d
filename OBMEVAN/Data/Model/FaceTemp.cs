/*
 * Serializable face template entity that BioTemplate.FaceTmpToBiotemplate reads for TemplateId,
 * UserId, Pin, FaceId, Valid, FaceType and the raw Template bytes; Size, Reserve, ActiveTime and
 * VFCOUNT are not read there.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// FaceTemp:实体类
    /// </summary>
    [Serializable]
    public class FaceTemp
    {
        #region Model
        public long TemplateId { get; set; }
        public int UserId { get; set; }
        public int Size { get; set; }
        public string Pin { get; set; }
        public int FaceId { get; set; }
        public int Valid { get; set; }
        public int Reserve { get; set; }
        public int ActiveTime { get; set; }
        public int VFCOUNT { get; set; }
        public byte[] Template { get; set; }
        public byte FaceType { get; set; }
        #endregion Model
    }
}
