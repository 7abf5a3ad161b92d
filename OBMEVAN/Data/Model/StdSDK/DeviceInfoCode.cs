namespace OBMEVAN.Data.Model.StdSDK
{
    /// <summary>
    /// 脱机设备的设备信息项代码
    /// </summary>
    public enum DeviceInfoCode
    {
        /// <summary>
        /// 默认机号
        /// </summary>
        DEFAULT_MACHINE_NO = 1,
        /// <summary>
        /// 空闲方式
        /// </summary>
        IDLE_TYPE,
        /// <summary>
        /// 空闲时间
        /// </summary>
        IDLE_TIME,
        /// <summary>
        /// 锁驱动时长
        /// </summary>
        LOCK_DRIVE_TIME,
        /// <summary>
        /// 语音提示
        /// </summary>
        VOICE_PROMPT_ENABLED,
        /// <summary>
        /// 日期格式
        /// </summary>
        DATE_FMT,
        /// <summary>
        /// 1:1 比对阈值
        /// </summary>
        FP_1_1_THRESHOLD,
        /// <summary>
        /// 1:N 比对阈值
        /// </summary>
        FP_1_N_THRESHOLD,
        /// <summary>
        /// 仅 1:1 比对
        /// </summary>
        ONLY_1_1_MODE,
        /// <summary>
        /// 仅验证卡
        /// </summary>
        ONLY_CHECK_CARD,
        /// <summary>
        /// Mifare 卡必须登记
        /// </summary>
        MIFARECARD_MUST_REGISTER,
        /// <summary>
        /// 串口波特率序号
        /// </summary>
        RS232_BAUD_INDEX,
        /// <summary>
        /// 网络功能
        /// </summary>
        IS_NET_SUPPORTED,
        /// <summary>
        /// RS232 功能
        /// </summary>
        IS_USB_SUPPORTED,
        /// <summary>
        /// RS485 功能
        /// </summary>
        SUCPORT_485,
        /// <summary>
        /// 胁迫报警 ID
        /// </summary>
        DURESS_SET,
        /// <summary>
        /// 区域码
        /// </summary>
        AREA_CODE,
        /// <summary>
        /// 韦根输出脉冲间隔
        /// </summary>
        WIEGAND_ODD,
        /// <summary>
        /// 韦根输出脉冲宽度
        /// </summary>
        WIEGAND_WIDTH
    }
}
