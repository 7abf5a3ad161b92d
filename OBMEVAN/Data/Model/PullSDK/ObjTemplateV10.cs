/*
 * Holds one 10.0 fingerprint-template row in text form: Template is a string, FingerID and Valid
 * are enums, and Size, UID and the rest are set independently. No accessor derives Size from
 * Template or checks that the enums hold named values, so the code that fills the object keeps
 * them consistent. Unlike the byte-level Template10 record, nothing here computes a length.
 */
namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// 10.0指纹模板(设备表 templatev10)
    /// </summary>
    public class ObjTemplateV10
    {
        /// <summary>
        /// Size is a plain int; assigning Template leaves it unchanged.
        /// </summary>
        private int _Size;
        private int _UID;
        private string _Pin;
        private FingerType _FingerID;
        private ValidType _Valid;
        private string _Template;
        /// <summary>
        /// Resverd and EndTag are stored as given and stay null when unset.
        /// </summary>
        private string _Resverd;
        private string _EndTag;

        /// <summary>
        /// 模板长度
        /// </summary>
        public int Size
        {
            get { return this._Size; }
            set { this._Size = value; }
        }

        /// <summary>
        /// 序号
        /// </summary>
        public int UID
        {
            get { return this._UID; }
            set { this._UID = value; }
        }

        /// <summary>
        /// 工号
        /// </summary>
        public string Pin
        {
            get { return this._Pin; }
            set { this._Pin = value; }
        }

        /// <summary>
        /// 手指编号
        /// </summary>
        public FingerType FingerID
        {
            get { return this._FingerID; }
            set { this._FingerID = value; }
        }

        /// <summary>
        /// 有效标志
        /// </summary>
        public ValidType Valid
        {
            get { return this._Valid; }
            set { this._Valid = value; }
        }

        /// <summary>
        /// 模板数据(Base64)
        /// </summary>
        public string Template
        {
            get { return this._Template; }
            set { this._Template = value; }
        }

        /// <summary>
        /// 保留
        /// </summary>
        public string Resverd
        {
            get { return this._Resverd; }
            set { this._Resverd = value; }
        }

        /// <summary>
        /// 结束标记
        /// </summary>
        public string EndTag
        {
            get { return this._EndTag; }
            set { this._EndTag = value; }
        }
    }
}
