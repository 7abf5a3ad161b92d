/*
 * Device parameter bag with forty-six plain properties, each a pass-through to one private field
 * with no validation, conversion or change notification. Values come in three types, one bool, a
 * set of strings and many ints, so an unset string reads as null, an unset int as 0 and
 * IsTFTMachine as false. Nothing in the class ties related values together, such as counts against
 * their maximums, so any such rule belongs to the code that fills or reads it.
 */
namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// 设备参数
    /// </summary>
    public class ObjDeviceParam
    {
        /// <summary>
        /// Backing fields are in the same order as the properties, and changing a field's type
        /// means changing the matching property too.
        /// </summary>
        private bool _IsTFTMachine;
        private string _Platform;
        private string _DeviceName;
        private string _FirmVer;
        private string _SerialNumber;
        private string _IPAddress;
        private string _NetMask;
        private string _GATEIPAddress;
        private string _MachineType;
        private string _ZKFPVersion;
        private string _RS232BaudRate;
        private string _CompatOldFirmware;
        private string _FingerFunOn;
        private int _PinWidth;
        private int _UserExtFmt;
        private int _MaxUserFingerCount;
        private int _TemplateCount;
        private int _FaceCount;
        private int _MaxUserCount;
        private int _UserCount;
        private int _CardFun;
        private int _FaceFunOn;
        private int _MachineNumber;
        private int _FP1_1Threshold;
        private int _FP1_NThreshold;
        private int _Face1_1Threshold;
        private int _Face1_NThreshold;
        private int _Only1_1Mode;
        private int _OnlyCheckCard;
        private int _MifireMustRegistered;
        private int _RFCardOn;
        private int _Mifire;
        private int _MifireId;
        private int _FreeType;
        private int _FreeTime;
        private int _DateFormat;
        private int _NoDisplayFun;
        private int _UILanguage;
        private int _VoiceTipsOn;
        private int _VRYVH;
        private int _KeyPadBeep;
        private int _TOMenu;
        private int _VOLUME;
        private int _NetOn;
        private int _RS232On;
        private int _RS485On;

        /// <summary>
        /// This is the only bool setting; the other on/off-looking settings below are ints or
        /// strings.
        /// </summary>
        public bool IsTFTMachine
        {
            get { return this._IsTFTMachine; }
            set { this._IsTFTMachine = value; }
        }

        /// <summary>
        /// Identity and firmware text values are stored as received, with no trimming or format
        /// check.
        /// </summary>
        public string Platform
        {
            get { return this._Platform; }
            set { this._Platform = value; }
        }

        public string DeviceName
        {
            get { return this._DeviceName; }
            set { this._DeviceName = value; }
        }

        public string FirmVer
        {
            get { return this._FirmVer; }
            set { this._FirmVer = value; }
        }

        public string SerialNumber
        {
            get { return this._SerialNumber; }
            set { this._SerialNumber = value; }
        }

        /// <summary>
        /// IPAddress, NetMask and GATEIPAddress are plain strings, not System.Net.IPAddress, so a
        /// malformed address is kept without error.
        /// </summary>
        public string IPAddress
        {
            get { return this._IPAddress; }
            set { this._IPAddress = value; }
        }

        public string NetMask
        {
            get { return this._NetMask; }
            set { this._NetMask = value; }
        }

        public string GATEIPAddress
        {
            get { return this._GATEIPAddress; }
            set { this._GATEIPAddress = value; }
        }

        public string MachineType
        {
            get { return this._MachineType; }
            set { this._MachineType = value; }
        }

        public string ZKFPVersion
        {
            get { return this._ZKFPVersion; }
            set { this._ZKFPVersion = value; }
        }

        /// <summary>
        /// RS232BaudRate is text, for example "9600", and has to be parsed before it can be used as
        /// a number.
        /// </summary>
        public string RS232BaudRate
        {
            get { return this._RS232BaudRate; }
            set { this._RS232BaudRate = value; }
        }

        /// <summary>
        /// CompatOldFirmware and FingerFunOn are strings while the similar FaceFunOn is an int, so
        /// code comparing these settings has to treat them differently.
        /// </summary>
        public string CompatOldFirmware
        {
            get { return this._CompatOldFirmware; }
            set { this._CompatOldFirmware = value; }
        }

        public string FingerFunOn
        {
            get { return this._FingerFunOn; }
            set { this._FingerFunOn = value; }
        }

        /// <summary>
        /// PinWidth and UserExtFmt are ints, while CheckInOut stores UserExtFmt as a short, so
        /// copying a value outside the short range into it would not fit.
        /// </summary>
        public int PinWidth
        {
            get { return this._PinWidth; }
            set { this._PinWidth = value; }
        }

        public int UserExtFmt
        {
            get { return this._UserExtFmt; }
            set { this._UserExtFmt = value; }
        }

        /// <summary>
        /// Capacity and count values are independent ints; nothing stops UserCount from exceeding
        /// MaxUserCount, or TemplateCount and FaceCount from being negative.
        /// </summary>
        public int MaxUserFingerCount
        {
            get { return this._MaxUserFingerCount; }
            set { this._MaxUserFingerCount = value; }
        }

        public int TemplateCount
        {
            get { return this._TemplateCount; }
            set { this._TemplateCount = value; }
        }

        public int FaceCount
        {
            get { return this._FaceCount; }
            set { this._FaceCount = value; }
        }

        public int MaxUserCount
        {
            get { return this._MaxUserCount; }
            set { this._MaxUserCount = value; }
        }

        public int UserCount
        {
            get { return this._UserCount; }
            set { this._UserCount = value; }
        }

        /// <summary>
        /// CardFun and FaceFunOn, like the other flag-looking ints here, accept any int value.
        /// </summary>
        public int CardFun
        {
            get { return this._CardFun; }
            set { this._CardFun = value; }
        }

        public int FaceFunOn
        {
            get { return this._FaceFunOn; }
            set { this._FaceFunOn = value; }
        }

        /// <summary>
        /// MachineNumber stays 0 until a caller sets it.
        /// </summary>
        public int MachineNumber
        {
            get { return this._MachineNumber; }
            set { this._MachineNumber = value; }
        }

        /// <summary>
        /// Fingerprint thresholds come as a 1_1 and 1_N pair, the face thresholds below follow the
        /// same pair pattern, and each value is stored separately.
        /// </summary>
        public int FP1_1Threshold
        {
            get { return this._FP1_1Threshold; }
            set { this._FP1_1Threshold = value; }
        }

        public int FP1_NThreshold
        {
            get { return this._FP1_NThreshold; }
            set { this._FP1_NThreshold = value; }
        }

        public int Face1_1Threshold
        {
            get { return this._Face1_1Threshold; }
            set { this._Face1_1Threshold = value; }
        }

        public int Face1_NThreshold
        {
            get { return this._Face1_NThreshold; }
            set { this._Face1_NThreshold = value; }
        }

        /// <summary>
        /// Only1_1Mode and OnlyCheckCard are separate ints, so any combination of the two can be
        /// held.
        /// </summary>
        public int Only1_1Mode
        {
            get { return this._Only1_1Mode; }
            set { this._Only1_1Mode = value; }
        }

        public int OnlyCheckCard
        {
            get { return this._OnlyCheckCard; }
            set { this._OnlyCheckCard = value; }
        }

        /// <summary>
        /// MifireMustRegistered, Mifire and MifireId sit next to RFCardOn as independent ints.
        /// </summary>
        public int MifireMustRegistered
        {
            get { return this._MifireMustRegistered; }
            set { this._MifireMustRegistered = value; }
        }

        public int RFCardOn
        {
            get { return this._RFCardOn; }
            set { this._RFCardOn = value; }
        }

        public int Mifire
        {
            get { return this._Mifire; }
            set { this._Mifire = value; }
        }

        public int MifireId
        {
            get { return this._MifireId; }
            set { this._MifireId = value; }
        }

        /// <summary>
        /// FreeType and FreeTime are stored side by side with no unit or range attached.
        /// </summary>
        public int FreeType
        {
            get { return this._FreeType; }
            set { this._FreeType = value; }
        }

        public int FreeTime
        {
            get { return this._FreeTime; }
            set { this._FreeTime = value; }
        }

        /// <summary>
        /// DateFormat, UILanguage and the display and sound settings that follow are raw ints, and
        /// mapping them to meanings is left to callers.
        /// </summary>
        public int DateFormat
        {
            get { return this._DateFormat; }
            set { this._DateFormat = value; }
        }

        public int NoDisplayFun
        {
            get { return this._NoDisplayFun; }
            set { this._NoDisplayFun = value; }
        }

        public int UILanguage
        {
            get { return this._UILanguage; }
            set { this._UILanguage = value; }
        }

        public int VoiceTipsOn
        {
            get { return this._VoiceTipsOn; }
            set { this._VoiceTipsOn = value; }
        }

        public int VRYVH
        {
            get { return this._VRYVH; }
            set { this._VRYVH = value; }
        }

        public int KeyPadBeep
        {
            get { return this._KeyPadBeep; }
            set { this._KeyPadBeep = value; }
        }

        public int TOMenu
        {
            get { return this._TOMenu; }
            set { this._TOMenu = value; }
        }

        public int VOLUME
        {
            get { return this._VOLUME; }
            set { this._VOLUME = value; }
        }

        /// <summary>
        /// NetOn, RS232On and RS485On are three independent ints, so more than one link setting can
        /// be nonzero at once.
        /// </summary>
        public int NetOn
        {
            get { return this._NetOn; }
            set { this._NetOn = value; }
        }

        public int RS232On
        {
            get { return this._RS232On; }
            set { this._RS232On = value; }
        }

        public int RS485On
        {
            get { return this._RS485On; }
            set { this._RS485On = value; }
        }
    }
}
