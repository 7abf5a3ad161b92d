/*
 * Holds one row of the Machines table as a serializable object. MachinesDal fills it column by
 * column through DataConvert, and Add and Update read it back into SQL parameters. Most properties
 * share their column's name, but a few do not: VOLUME is stored in StdVolume,
 * UDataTableDescription in UTableDesc as encoded bytes, and BatchUpdate as an integer.
 * ToDeviceModel builds a new ObjDevice and carries only the SDK type across to it.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// Machines:实体类
    /// </summary>
    [Serializable]
    public class Machines
    {
        #region Model
        /// <summary>
        /// Row key. Add never writes it, so a new object's ID is not stored; it is filled when
        /// DataConvert reads the ID column.
        /// </summary>
        public int ID { get; set; }
        public string MachineAlias { get; set; }
        /// <summary>
        /// Used by the RS485 existence checks in MachinesDal, which only match rows whose
        /// ConnectType is 0.
        /// </summary>
        public int ConnectType { get; set; }
        public string IP { get; set; }
        public int SerialPort { get; set; }
        public int Port { get; set; }
        public int Baudrate { get; set; }
        public int MachineNumber { get; set; }
        /// <summary>
        /// Booleans such as this one are written through integer parameters and read back as true
        /// only when the column text is "1" or "true" in any letter case.
        /// </summary>
        public bool IsHost { get; set; }
        public bool Enabled { get; set; }
        public string CommPassword { get; set; }
        public short UILanguage { get; set; }
        public short DateFormat { get; set; }
        public short InOutRecordWarn { get; set; }
        public short Idle { get; set; }
        public short Voice { get; set; }
        public short managercount { get; set; }
        public short usercount { get; set; }
        public short fingercount { get; set; }
        public short SecretCount { get; set; }
        public string FirmwareVersion { get; set; }
        public string ProductType { get; set; }
        public short LockControl { get; set; }
        public short Purpose { get; set; }
        public int ProduceKind { get; set; }
        public string sn { get; set; }
        public string PhotoStamp { get; set; }
        public int IsIfChangeConfigServer2 { get; set; }
        public int pushver { get; set; }
        public string change_operator { get; set; }
        /// <summary>
        /// When the column is empty in the row, DataConvert leaves this at DateTime.MinValue.
        /// </summary>
        public DateTime change_time { get; set; }
        public string create_operator { get; set; }
        public DateTime create_time { get; set; }
        public string delete_operator { get; set; }
        public DateTime delete_time { get; set; }
        public int status { get; set; }
        public int device_type { get; set; }
        public DateTime last_activity { get; set; }
        public string trans_times { get; set; }
        public int TransInterval { get; set; }
        public string log_stamp { get; set; }
        /// <summary>
        /// Binary columns keep the byte arrays exactly as read, without copying.
        /// </summary>
        public byte[] oplog_stamp { get; set; }
        public byte[] photo_stamp { get; set; }
        public string UpdateDB { get; set; }
        public string device_name { get; set; }
        public int transaction_count { get; set; }
        public string main_time { get; set; }
        public int max_user_count { get; set; }
        public int max_finger_count { get; set; }
        public int max_attlog_count { get; set; }
        public string alg_ver { get; set; }
        public string flash_size { get; set; }
        public string free_flash_size { get; set; }
        public string language { get; set; }
        public string lng_encode { get; set; }
        public string volume { get; set; }
        public string is_tft { get; set; }
        public string platform { get; set; }
        public string brightness { get; set; }
        public string oem_vendor { get; set; }
        public string city { get; set; }
        public int AccFun { get; set; }
        public int TZAdj { get; set; }
        public int comm_type { get; set; }
        public string agent_ipaddress { get; set; }
        public string subnet_mask { get; set; }
        public string gateway { get; set; }
        public int area_id { get; set; }
        public int acpanel_type { get; set; }
        public bool sync_time { get; set; }
        public bool four_to_two { get; set; }
        public string video_login { get; set; }
        public int fp_mthreshold { get; set; }
        /// <summary>
        /// Stored in the column spelled Fpversion.
        /// </summary>
        public int FpVersion { get; set; }
        public int max_comm_size { get; set; }
        public int max_comm_count { get; set; }
        public bool realtime { get; set; }
        public int delay { get; set; }
        public bool encrypt { get; set; }
        public int dstime_id { get; set; }
        public int door_count { get; set; }
        public int reader_count { get; set; }
        public int aux_in_count { get; set; }
        public int aux_out_count { get; set; }
        public int IsOnlyRFMachine { get; set; }
        public string alias { get; set; }
        public string ipaddress { get; set; }
        public int com_port { get; set; }
        public int com_address { get; set; }
        /// <summary>
        /// Stored in the column SimpleEventType.
        /// </summary>
        public int simpleEventType { get; set; }
        public int FvFunOn { get; set; }
        public short fvcount { get; set; }
        public byte[] deviceOption { get; set; }
        /// <summary>
        /// DataConvert stores SDKType.FFSDK when the column holds a number outside 0 to 2.
        /// </summary>
        public SDKType DevSDKType { get; set; }
        /// <summary>
        /// Kept as text here but stored as bytes in UTableDesc using Encoding.Default. A null or
        /// empty value is written as DBNull and read back as null.
        /// </summary>
        public string UDataTableDescription { get; set; }
        public bool IsTFTMachine { get; set; }
        public int PinWidth { get; set; }
        public int UserExtFmt { get; set; }
        public int FP1_1Threshold { get; set; }
        public int FP1_NThreshold { get; set; }
        public int Face1_1Threshold { get; set; }
        public int Face1_NThreshold { get; set; }
        public int Only1_1Mode { get; set; }
        public int OnlyCheckCard { get; set; }
        public int MifireMustRegistered { get; set; }
        public int RFCardOn { get; set; }
        public int Mifire { get; set; }
        public int MifireId { get; set; }
        public int NetOn { get; set; }
        public int RS232On { get; set; }
        public int RS485On { get; set; }
        public int FreeType { get; set; }
        public int FreeTime { get; set; }
        public int NoDisplayFun { get; set; }
        public int VoiceTipsOn { get; set; }
        public int TOMenu { get; set; }
        /// <summary>
        /// Maps to the integer column StdVolume. It is separate from the string property volume,
        /// which maps to the volume column.
        /// </summary>
        public int VOLUME { get; set; }
        public int VRYVH { get; set; }
        public int KeyPadBeep { get; set; }
        /// <summary>
        /// Written as 1 or 0. Any stored value above 0 reads back as true.
        /// </summary>
        public bool BatchUpdate { get; set; }
        public int CardFun { get; set; }
        public int FaceFunOn { get; set; }
        public int FaceCount { get; set; }
        public string FingerFunOn { get; set; }
        public string CompatOldFirmware { get; set; }
        /// <summary>
        /// Raw bytes sent through a Binary parameter and cast straight back from the row.
        /// </summary>
        public byte[] ParamValues { get; set; }
        #endregion Model

        /// <summary>
        /// 转为设备模型
        /// </summary>
        public OBMEVAN.Data.Model.PullSDK.ObjDevice ToDeviceModel()
        {
            // Every ObjDevice field except DevSDKType keeps whatever default ObjDevice's
            // constructor gives it.
            OBMEVAN.Data.Model.PullSDK.ObjDevice dev = new OBMEVAN.Data.Model.PullSDK.ObjDevice();
            dev.DevSDKType = this.DevSDKType;
            return dev;
        }
    }
}
