/*
 * Holds only the SDK type a device uses, through one property over a private field that reads as
 * default(SDKType) until it is set.
 */
namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// 设备通讯模型
    /// </summary>
    public class ObjDevice
    {
        private SDKType _DevSDKType;

        /// <summary>
        /// 设备所用的SDK类型
        /// </summary>
        public SDKType DevSDKType
        {
            get { return this._DevSDKType; }
            set { this._DevSDKType = value; }
        }
    }
}
