using System;

namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// One linkage entry: a trigger event mapped to an output action. Every field is a plain
    /// auto-style property with no validation, so ranges in the field comments are not enforced
    /// here.
    /// </summary>
    public class ObjInOutFun //联动功能定义
    {
        /// <summary>
        /// 序号
        /// 取值范围：1—50
        /// 触发源最多定义50种
        /// </summary>
        private string index;
        /// <summary>
        /// Index stays a string; the documented 1–50 range is never checked on set.
        /// </summary>
        public string Index { get { return index; } set { index = value; } }
        /// <summary>
        /// 触发源类型
        /// 见附录定义
        /// 缺省值为：0表示禁止
        /// </summary>
        private EventType eventType;
        public EventType EventType { get { return eventType; } set { eventType = value; } }
        /// <summary>
        /// 输入路数类型
        /// 0为本地，
        /// 1为网络设备
        /// </summary>
        private InAddrType inAddr;
        public InAddrType InAddr { get { return inAddr; } set { inAddr = value; } }
        /// <summary>
        /// 输出点动作类型
        /// </summary>
        private OutType outType;
        public OutType OutType { get { return outType; } set { outType = value; } }
        /// <summary>
        /// 输出路数类型
        /// 0为本地，
        /// 1为网络设备
        /// </summary>
        private OutAddrType outAddr;
        public OutAddrType OutAddr { get { return outAddr; } set { outAddr = value; } }
        /// <summary>
        /// 输出时间
        /// 字符串型：000---255
        /// </summary>
        private string outTime;
        /// <summary>
        /// OutTime is a string, not a number; nothing here pads or bounds it to the documented
        /// 000–255 form.
        /// </summary>
        public string OutTime { get { return outTime; } set { outTime = value; } }
        /// <summary>
        /// 保留（备用）
        /// 字符串型：0
        /// </summary>
        private string reserved;
        public string Reserved { get { return reserved; } set { reserved = value; } }
    }
};
