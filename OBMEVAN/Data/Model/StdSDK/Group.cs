namespace OBMEVAN.Data.Model.StdSDK
{
    /// <summary>
    /// 脱机设备的组(组号, 三个时间段, 节假日是否有效, 验证方式)
    /// </summary>
    public class Group
    {
        /// <summary>
        /// 组号
        /// </summary>
        public int GroupNo { get; set; }

        /// <summary>
        /// 时间段1
        /// </summary>
        public int TimeZoneId1 { get; set; }

        /// <summary>
        /// 时间段2
        /// </summary>
        public int TimeZoneId2 { get; set; }

        /// <summary>
        /// 时间段3
        /// </summary>
        public int TimeZoneId3 { get; set; }

        /// <summary>
        /// 节假日是否有效(1有效)
        /// </summary>
        public int ValidOnHoliday { get; set; }

        /// <summary>
        /// 验证方式
        /// </summary>
        public int VerifyMode { get; set; }
    }
}
