/*
 * Serializable biometric template row that three conversion methods fill from fingerprint,
 * finger-vein or face models. Each path overwrites the same fields and Base64-encodes the raw
 * template bytes into TemplateData. BioType records the source kind from BioTemplateType, and
 * Version is a fixed string chosen by the path. Every path stamps CreateTime with the local
 * DateTime.Now, and none sets CreateOperator.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// BioTemplate:实体类
    /// </summary>
    [Serializable]
    public class BioTemplate
    {
        #region Model
        public int UserID { get; set; }
        public string BadgeNumber { get; set; }
        public string CreateOperator { get; set; }
        public DateTime CreateTime { get; set; }
        public string ValidFlag { get; set; }
        public string IsDuress { get; set; }
        public int BioType { get; set; }
        public string Version { get; set; }
        public int DataFormat { get; set; }
        public int TemplateNO { get; set; }
        public int TemplateNOIndex { get; set; }
        public int? nOldType { get; set; }
        public string TemplateData { get; set; }
        public int ID { get; set; }
        #endregion Model

        #region 转换
        /// <summary>
        /// 9.0 指纹模板 (TEMPLATE3) 转为 BioTemplate
        /// </summary>
        public void FpTmpV9To2Biotemplate(Template fpTmp)
        {
            FpTmp2Biotemplate(fpTmp, "9", fpTmp.TEMPLATE3);
        }

        /// <summary>
        /// 10.0 指纹模板 (TEMPLATE4) 转为 BioTemplate
        /// </summary>
        public void FpTmpV10To2Biotemplate(Template fpTmp)
        {
            FpTmp2Biotemplate(fpTmp, "10", fpTmp.TEMPLATE4);
        }

        /// <summary>
        /// Shared fingerprint mapping: the two public wrappers differ only in the version string
        /// and the byte array they pass, so another fingerprint version needs only another wrapper.
        /// </summary>
        private void FpTmp2Biotemplate(Template fpTmp, string version, byte[] data)
        {
            this.ID = fpTmp.TEMPLATEID;
            this.UserID = fpTmp.USERID;
            this.BadgeNumber = fpTmp.Pin;
            this.CreateTime = DateTime.Now;
            // ValidFlag is the text form of the numeric Valid value, so Valid 1 becomes "1".
            this.ValidFlag = fpTmp.Valid.ToString();
            // Flag 3 为胁迫指纹
            this.IsDuress = fpTmp.Flag == 3 ? "1" : "0";
            this.BioType = (int)BioTemplateType.FingerPrint;
            this.Version = version;
            this.DataFormat = 0;
            this.TemplateNO = fpTmp.FINGERID;
            this.TemplateNOIndex = 0;
            // Convert.ToBase64String throws ArgumentNullException on a null array, and by then the
            // fields above have already been overwritten.
            this.TemplateData = Convert.ToBase64String(data);
        }

        /// <summary>
        /// 指静脉转为 BioTemplate
        /// </summary>
        public void FingerVeinToBiotemplate(FingerVein fv)
        {
            // No ID is set on this path, so the instance keeps whatever ID it already had, which
            // is 0 on a new object.
            this.UserID = fv.UserID;
            this.BadgeNumber = fv.Pin;
            this.CreateTime = DateTime.Now;
            // Finger-vein templates are always marked valid and use version "3", and Fv_ID_Index
            // fills TemplateNOIndex.
            this.ValidFlag = "1";
            // DuressFlag 3 为胁迫
            this.IsDuress = fv.DuressFlag == 3 ? "1" : "0";
            this.BioType = (int)BioTemplateType.FingerVein;
            this.Version = "3";
            this.DataFormat = 0;
            this.TemplateNO = fv.FingerID;
            this.TemplateNOIndex = fv.Fv_ID_Index;
            this.TemplateData = Convert.ToBase64String(fv.Template);
        }

        /// <summary>
        /// 面部模板转为 BioTemplate
        /// </summary>
        public void FaceTmpToBiotemplate(FaceTemp face)
        {
            this.ID = (int)face.TemplateId;
            this.UserID = face.UserId;
            this.BadgeNumber = face.Pin;
            this.CreateTime = DateTime.Now;
            this.ValidFlag = face.Valid.ToString();
            this.IsDuress = "0";
            this.BioType = (int)BioTemplateType.Face;
            this.Version = "7";
            this.DataFormat = 0;
            this.TemplateNO = 0;
            this.TemplateNOIndex = face.FaceId;
            // Only the face path sets nOldType, storing the byte FaceType; the fingerprint and
            // finger-vein paths leave it as it was.
            this.nOldType = (int)face.FaceType;
            this.TemplateData = Convert.ToBase64String(face.Template);
        }
        #endregion 转换
    }
}
