/*
 * Holds one face-template row as plain get/set properties over private fields, with no checks or
 * conversions in any accessor. Size and Face are stored separately, so nothing here keeps Size in
 * step with the length of Face. Whoever fills the object has to set both.
 */
namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// 面部模板(设备表 ssrface7)
    /// </summary>
    public class ObjFaceTemp
    {
        /// <summary>
        /// The ints default to 0 and the two strings to null until set, so a freshly built object
        /// carries zero counts and no Pin or Face.
        /// </summary>
        private int _Size;
        private string _Pin;
        private int _FaceID;
        private int _Valid;
        private int _Reserved;
        private int _ActiveTime;
        private int _VfCount;
        private string _Face;

        /// <summary>
        /// 模板长度
        /// </summary>
        public int Size
        {
            get { return this._Size; }
            set { this._Size = value; }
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
        /// 面部编号
        /// </summary>
        public int FaceID
        {
            get { return this._FaceID; }
            set { this._FaceID = value; }
        }

        /// <summary>
        /// 有效标志
        /// </summary>
        public int Valid
        {
            get { return this._Valid; }
            set { this._Valid = value; }
        }

        /// <summary>
        /// 保留
        /// </summary>
        public int Reserved
        {
            get { return this._Reserved; }
            set { this._Reserved = value; }
        }

        /// <summary>
        /// 活动时间
        /// </summary>
        public int ActiveTime
        {
            get { return this._ActiveTime; }
            set { this._ActiveTime = value; }
        }

        /// <summary>
        /// 验证次数
        /// </summary>
        public int VfCount
        {
            get { return this._VfCount; }
            set { this._VfCount = value; }
        }

        /// <summary>
        /// 模板数据(Base64)
        /// </summary>
        public string Face
        {
            get { return this._Face; }
            set { this._Face = value; }
        }
    }
}
