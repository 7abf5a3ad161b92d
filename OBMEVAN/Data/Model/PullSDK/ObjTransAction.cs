/*
 * Holds one access-record row as plain get/set properties. Only Verified and EventType are typed
 * enums; card, Pin, door, in/out state and time stay raw strings. Nothing here parses Time_second,
 * so turning the device's encoded seconds into a date is left to the code that reads the property.
 */
namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// 出入记录(设备表 TransAction)
    /// </summary>
    public class ObjTransAction
    {
        private string _Cardno;
        private string _Pin;
        private VerifiedType _Verified;
        private string _DoorID;
        private EventType _EventType;
        private string _InOutState;
        private string _Time_second;

        /// <summary>
        /// 卡号
        /// </summary>
        public string Cardno
        {
            get { return this._Cardno; }
            set { this._Cardno = value; }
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
        /// 验证方式
        /// </summary>
        public VerifiedType Verified
        {
            get { return this._Verified; }
            set { this._Verified = value; }
        }

        /// <summary>
        /// 门编号
        /// </summary>
        public string DoorID
        {
            get { return this._DoorID; }
            set { this._DoorID = value; }
        }

        /// <summary>
        /// 事件类型
        /// </summary>
        public EventType EventType
        {
            // The property shares its name with the EventType enum it returns; C# allows this, and
            // where a type is expected the name still resolves to the enum.
            get { return this._EventType; }
            set { this._EventType = value; }
        }

        /// <summary>
        /// 出入状态
        /// </summary>
        public string InOutState
        {
            get { return this._InOutState; }
            set { this._InOutState = value; }
        }

        /// <summary>
        /// 时间(设备编码的秒数)
        /// </summary>
        public string Time_second
        {
            get { return this._Time_second; }
            set { this._Time_second = value; }
        }
    }
}
