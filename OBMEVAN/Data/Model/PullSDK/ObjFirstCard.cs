/*
 * Holds one first-card row: door, Pin and time-zone ids, all kept as strings exactly as given,
 * with no parsing or validation in the accessors; unset values stay null.
 */
namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// 首卡开门(设备表 firstcard)
    /// </summary>
    public class ObjFirstCard
    {
        private string _DoorID;
        private string _Pin;
        private string _TimezoneID;

        /// <summary>
        /// 门编号
        /// </summary>
        public string DoorID
        {
            get { return this._DoorID; }
            set { this._DoorID = value; }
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
        /// 时间段编号
        /// </summary>
        public string TimezoneID
        {
            get { return this._TimezoneID; }
            set { this._TimezoneID = value; }
        }
    }
}
