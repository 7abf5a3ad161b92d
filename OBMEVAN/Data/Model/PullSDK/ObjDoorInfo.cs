/*
 * Parameters for one door or the auxiliary output, keyed by a DoorType that the only constructor
 * requires. The remaining settings are plain int properties over private fields that stay 0 until
 * set, with no unit or range checks.
 */
namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// 门参数
    /// </summary>
    public class ObjDoorInfo
    {
        /// <summary>
        /// DoorType values map directly to numbers: AUXILIARY_TYPE is 0 and DOOR_1 to DOOR_4 are 1
        /// to 4, so (int)DoorType.DOOR_3 gives 3.
        /// </summary>
        private DoorType _DoorType;
        private int _DoorSensorType;
        private int _DoorDetectortime;
        private int _DoorReaderIOState;
        private int _DoorDrivertime;
        private int _DoorIntertime;
        private int _DoorSensorTimeout;
        private int _ERRTimes;
        private int _SRBOn;

        /// <summary>
        /// There is no parameterless constructor, so every instance starts with a door type, though
        /// the setter below still lets it change later.
        /// </summary>
        public ObjDoorInfo(DoorType doorType)
        {
            this._DoorType = doorType;
        }

        /// <summary>
        /// 门类型
        /// </summary>
        public DoorType DoorType
        {
            get { return this._DoorType; }
            set { this._DoorType = value; }
        }

        /// <summary>
        /// 门磁类型
        /// </summary>
        public int DoorSensorType
        {
            get { return this._DoorSensorType; }
            set { this._DoorSensorType = value; }
        }

        /// <summary>
        /// 门磁延时
        /// </summary>
        public int DoorDetectortime
        {
            // The time settings are plain ints and the class records no unit, so callers must
            // agree on one.
            get { return this._DoorDetectortime; }
            set { this._DoorDetectortime = value; }
        }

        /// <summary>
        /// 读头出入状态
        /// </summary>
        public int DoorReaderIOState
        {
            // DoorReaderIOState is an int, not an enum, so no set of allowed states is enforced
            // here.
            get { return this._DoorReaderIOState; }
            set { this._DoorReaderIOState = value; }
        }

        /// <summary>
        /// 锁驱动时长
        /// </summary>
        public int DoorDrivertime
        {
            get { return this._DoorDrivertime; }
            set { this._DoorDrivertime = value; }
        }

        /// <summary>
        /// 刷卡间隔
        /// </summary>
        public int DoorIntertime
        {
            get { return this._DoorIntertime; }
            set { this._DoorIntertime = value; }
        }

        /// <summary>
        /// 门磁报警延时
        /// </summary>
        public int DoorSensorTimeout
        {
            get { return this._DoorSensorTimeout; }
            set { this._DoorSensorTimeout = value; }
        }

        /// <summary>
        /// 错误次数
        /// </summary>
        public int ERRTimes
        {
            // ERRTimes and SRBOn accept any int, including negative values.
            get { return this._ERRTimes; }
            set { this._ERRTimes = value; }
        }

        /// <summary>
        /// SRB开关
        /// </summary>
        public int SRBOn
        {
            get { return this._SRBOn; }
            set { this._SRBOn = value; }
        }
    }
}
