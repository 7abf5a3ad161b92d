/*
 * Device-side biometric template record with plain get/set properties over private fields and no
 * validation. It carries much the same data as BioTemplate, but ValidFlag and IsDuress are ints
 * rather than "0"/"1" strings, the version is split into MajorVer and MinorVer, and Tmp holds the
 * Base64 template text.
 */
namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// 生物模板(设备表 biotemplate)
    /// </summary>
    public class ObjBioTemplate
    {
        /// <summary>
        /// Backing fields; each property below reads and writes exactly one of them, so an unset
        /// int reads as 0 and an unset string as null.
        /// </summary>
        private string _Pin;
        private int _ValidFlag;
        private int _IsDuress;
        private int _Type;
        private int _MajorVer;
        private int _MinorVer;
        private int _Format;
        private int _No;
        private int _Index;
        private string _Tmp;

        /// <summary>
        /// 工号
        /// </summary>
        public string Pin
        {
            get { return this._Pin; }
            set { this._Pin = value; }
        }

        /// <summary>
        /// 有效标志
        /// </summary>
        public int ValidFlag
        {
            get { return this._ValidFlag; }
            set { this._ValidFlag = value; }
        }

        /// <summary>
        /// 胁迫标志
        /// </summary>
        public int IsDuress
        {
            get { return this._IsDuress; }
            set { this._IsDuress = value; }
        }

        /// <summary>
        /// 模板类型(BioTemplateType)
        /// </summary>
        public int Type
        {
            // Type holds a BioTemplateType value as a raw int, for example 7 for finger vein, so
            // an unknown number is accepted unchanged.
            get { return this._Type; }
            set { this._Type = value; }
        }

        /// <summary>
        /// 主版本
        /// </summary>
        public int MajorVer
        {
            // MajorVer and MinorVer are separate ints, while BioTemplate.Version is a single
            // string such as "10".
            get { return this._MajorVer; }
            set { this._MajorVer = value; }
        }

        /// <summary>
        /// 次版本
        /// </summary>
        public int MinorVer
        {
            get { return this._MinorVer; }
            set { this._MinorVer = value; }
        }

        /// <summary>
        /// 数据格式
        /// </summary>
        public int Format
        {
            get { return this._Format; }
            set { this._Format = value; }
        }

        /// <summary>
        /// 模板编号(如手指编号)
        /// </summary>
        public int No
        {
            get { return this._No; }
            set { this._No = value; }
        }

        /// <summary>
        /// 同一编号下的序号
        /// </summary>
        public int Index
        {
            get { return this._Index; }
            set { this._Index = value; }
        }

        /// <summary>
        /// 模板数据(Base64)
        /// </summary>
        public string Tmp
        {
            get { return this._Tmp; }
            set { this._Tmp = value; }
        }
    }
}
