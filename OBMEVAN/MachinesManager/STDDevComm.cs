/*
 * Wraps one Keeper SDK object for one terminal described by a Machines record, and turns its bool
 * results into int codes: 0 for success, a negative SDK code otherwise. The constructor forwards
 * every SDK event to this object's events and keeps the connection flag in step with the SDK's
 * connect and disconnect events. Each device call targets MachineNo. Bulk reads must start with a
 * Read… call and then loop over Get… calls until the SDK returns false. Bulk writes stop at the
 * first failing record, so the records before it stay written on the terminal.
 */
using System;
using System.Collections.Generic;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.Data.Model.StdSDK;
using OBMEVAN.Devices.zkemkeeper;

namespace OBMEVAN.MachinesManager
{
    /// <summary>
    /// Talks to one standalone terminal through the terminal SDK's COM object. Every method returns 0 on success
    /// and the SDK's negative error code on failure; the SDK's events are passed on as this object's events.
    /// </summary>
    public class STDDevComm
    {
        #region Delegates and events
        public delegate void HIDNumEventHandler(int CardNumber);
        public delegate void AlarmEventHandler(int AlarmType, int EnrollNumber, int Verified);
        public delegate void AttTransactionEventHandler(string EnrollNumber, int IsInValid, int AttState, int VerifyMethod, int Year, int Month, int Day, int Hour, int Minute, int Second, int WorkCode);
        public delegate void DoorEventHandler(int EventType);
        public delegate void VerifyEventHandler(int UserID);
        public delegate void ConnectedEventHandler();
        public delegate void DisconnectedEventHandler();

        public event HIDNumEventHandler OnHIDNum;
        public event AlarmEventHandler OnAlarm;
        public event AttTransactionEventHandler OnAttTransaction;
        public event DoorEventHandler OnDoor;
        public event VerifyEventHandler OnVerify;
        public event ConnectedEventHandler OnConnected;
        public event DisconnectedEventHandler OnDisconnected;
        public event STD_FingerFeature OnFingerFeature;
        public event STD_OnEnrollFinger OnEnrollFinger;

        /// <summary>
        /// Event masks for RegEvent.
        /// </summary>
        public enum RegRTEventCode
        {
            AllEvent = 65535
        }
        #endregion

        /// <summary>
        /// The terminal keeps each user's faces as one merged record under this face index.
        /// </summary>
        private const int MergedFaceIndex = 50;

        /// <summary>
        /// Created once per instance; all calls and LastError use this same object, so the last
        /// error always belongs to the most recent SDK call made through it.
        /// </summary>
        private Keeper m_Sdk;
        private Machines m_Device;
        /// <summary>
        /// Only the SDK's connect and disconnect events and Disconnect change this flag; Connect
        /// itself leaves it alone.
        /// </summary>
        private bool m_bConnected;

        public STDDevComm(Machines dev)
        {
            m_Device = dev;
            m_Sdk = new Keeper();
            // The flag is set before subscribers are told, so an OnConnected handler that reads
            // IsConnected sees true.
            m_Sdk.OnConnected += delegate { m_bConnected = true; if (null != OnConnected) OnConnected(); };
            m_Sdk.OnDisConnected += delegate { m_bConnected = false; if (null != OnDisconnected) OnDisconnected(); };
            m_Sdk.OnHIDNum += delegate (int c) { if (null != OnHIDNum) OnHIDNum(c); };
            m_Sdk.OnAlarm += delegate (int t, int e, int v) { if (null != OnAlarm) OnAlarm(t, e, v); };
            m_Sdk.OnAttTransaction += delegate (string e, int i, int s, int v, int y, int mo, int d, int h, int mi, int se, int w)
            {
                if (null != OnAttTransaction) OnAttTransaction(e, i, s, v, y, mo, d, h, mi, se, w);
            };
            m_Sdk.OnDoor += delegate (int t) { if (null != OnDoor) OnDoor(t); };
            m_Sdk.OnVerify += delegate (int u) { if (null != OnVerify) OnVerify(u); };
            m_Sdk.OnFingerFeature += delegate (int s) { if (null != OnFingerFeature) OnFingerFeature(s); };
            m_Sdk.OnEnrollFinger += delegate (string e, int f, int r, int l) { if (null != OnEnrollFinger) OnEnrollFinger(e, f, r, l); };
        }

        #region Properties
        public Machines Device
        {
            get { return m_Device; }
            set { m_Device = value; }
        }

        public bool IsConnected
        {
            get { return m_bConnected; }
        }

        /// <summary>
        /// Width of the terminal's user numbers (9 when it does not say).
        /// </summary>
        public int PinWidth
        {
            get { return GetIntOption("~PIN2Width", 9); }
        }

        /// <summary>
        /// Whether the terminal drives a lock (0 when it does not say).
        /// </summary>
        public int LockFunOn
        {
            get { return GetIntOption("~LockFunOn", 0); }
        }

        /// <summary>
        /// A machine number of 0 or less falls back to 1, so every call always names a terminal
        /// number of at least 1.
        /// </summary>
        private int MachineNo
        {
            get { return m_Device.MachineNumber > 0 ? m_Device.MachineNumber : 1; }
        }
        #endregion

        #region Connection and power
        /// <summary>
        /// ConnectType 0 is a serial (RS232/RS485) line, anything else TCP/IP; CommPassword is the
        /// communication key.
        /// </summary>
        public int Connect()
        {
            int nKey;
            // A missing or non-numeric password leaves nKey at 0, so key 0 is sent rather than the
            // call failing.
            Int32.TryParse(m_Device.CommPassword, out nKey);
            m_Sdk.SetCommKey(nKey);

            bool ok;
            // The serial path needs the machine number and baud rate to address the terminal on a
            // shared line, while the network path uses only the IP address and port.
            if (m_Device.ConnectType == 0)
                ok = m_Sdk.ConnectCom(m_Device.SerialPort, MachineNo, m_Device.Baudrate);
            else
                ok = m_Sdk.ConnectNet(m_Device.IP, m_Device.Port);
            // A false result becomes the SDK's negative code; success returns 0 even before the
            // OnConnected event sets IsConnected.
            return Result(ok);
        }

        public void Disconnect()
        {
            m_Sdk.Disconnect();
            // The flag is cleared here directly as well, so IsConnected is false as soon as this
            // returns, whether or not a disconnect event arrives.
            m_bConnected = false;
        }

        public int RebootDevice()
        {
            return Result(m_Sdk.RestartDevice(MachineNo));
        }

        public int PowerOffDevice()
        {
            return Result(m_Sdk.PowerOffDevice(MachineNo));
        }

        public int Unlock(int Delay)
        {
            return Result(m_Sdk.ACUnlock(MachineNo, Delay));
        }

        public int GetDoorState(out int StateCode)
        {
            // The out value is set to 0 first so it has a defined value even when the call fails.
            StateCode = 0;
            return Result(m_Sdk.GetDoorState(MachineNo, ref StateCode));
        }
        #endregion

        #region Options and device info
        public int GetSysOption(string OptionName, out string OptionValue)
        {
            return Result(m_Sdk.GetSysOption(MachineNo, OptionName, out OptionValue));
        }

        public int SetSysOption(string OptionName, string OptionValue)
        {
            return SetSysOption(OptionName, OptionValue, false);
        }

        /// <summary>
        /// With EffectiveImmediately the terminal takes the option up at once.
        /// </summary>
        public int SetSysOption(string OptionName, string OptionValue, bool EffectiveImmediately)
        {
            // The option is written first, and the refresh happens only after a successful write;
            // a failed write never triggers the refresh.
            if (!m_Sdk.SetSysOption(MachineNo, OptionName, OptionValue))
                return LastError();
            // Without the refresh the value is stored, but the terminal does not take it up at
            // once.
            if (EffectiveImmediately)
                return Result(m_Sdk.RefreshData(MachineNo));
            return 0;
        }

        public int GetDeviceInfo(DeviceInfoCode Code, out int Value)
        {
            Value = 0;
            return Result(m_Sdk.GetDeviceInfo(MachineNo, (int)Code, ref Value));
        }

        public int SetDeviceInfo(DeviceInfoCode Code, int Value)
        {
            return Result(m_Sdk.SetDeviceInfo(MachineNo, (int)Code, Value));
        }

        public int IsTFTMachine(out bool IsTFT)
        {
            int nError = 0;
            IsTFT = m_Sdk.IsTFTMachine(MachineNo);
            // A false answer is a failure only when the SDK left an error.
            m_Sdk.GetLastError(ref nError);
            // Any non-negative code counts as success, so IsTFT false with no error just means a
            // non-TFT terminal.
            return nError < 0 ? nError : 0;
        }

        public int GetDeviceStatus(MachineDataStatusCode Code, out int Value)
        {
            Value = 0;
            return Result(m_Sdk.GetDeviceStatus(MachineNo, (int)Code, ref Value));
        }

        public int GetFirmwareVersion(out string Version)
        {
            Version = "";
            return Result(m_Sdk.GetFirmwareVersion(MachineNo, ref Version));
        }

        public int GetSerialNumber(out string SerialNumber)
        {
            return Result(m_Sdk.GetSerialNumber(MachineNo, out SerialNumber));
        }

        public int GetCardFun(out int CardFun)
        {
            CardFun = 0;
            return Result(m_Sdk.GetCardFun(MachineNo, ref CardFun));
        }

        public int GetDeviceIP(out string IP)
        {
            IP = "";
            return Result(m_Sdk.GetDeviceIP(MachineNo, ref IP));
        }

        /// <summary>
        /// A null time sets the terminal to this computer's time.
        /// </summary>
        public int SetDeviceTime(DateTime? Time)
        {
            // The parameterless SDK call sets the terminal from this computer's clock; the other
            // branch sends each field of the given value.
            if (null == Time)
                return Result(m_Sdk.SetDeviceTime(MachineNo));

            DateTime t = Time.Value;
            return Result(m_Sdk.SetDeviceTime2(MachineNo, t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second));
        }

        public int SetDeviceIP(string IP)
        {
            return Result(m_Sdk.SetDeviceIP(MachineNo, IP));
        }

        public int SetDeviceCommPwd(int Pwd)
        {
            return Result(m_Sdk.SetDeviceCommKey(MachineNo, Pwd));
        }

        public int GetSDKVersion(out string Version)
        {
            Version = "";
            return Result(m_Sdk.GetSDKVersion(ref Version));
        }
        #endregion

        #region Attendance log
        /// <summary>
        /// Reads the whole attendance log. Verify modes 0/1/2 are password/fingerprint/card, and the state is
        /// packed as the U-disk import packs it: (state &lt;&lt; 4) | in/out class.
        /// </summary>
        public int GetAllTransaction(out List<ObjTransAction> lstTransaction)
        {
            lstTransaction = new List<ObjTransAction>();
            // ReadGeneralLogData loads the log into the SDK, and only after that can
            // GetGeneralLogData walk through it; if it fails, the caller gets an empty list along
            // with the error.
            if (!m_Sdk.ReadGeneralLogData(MachineNo))
                return LastError();

            string strPin;
            // The work code is passed by ref, so it needs a starting value; only nWorkCode is
            // initialised here.
            int nVerify, nState, nYear, nMonth, nDay, nHour, nMinute, nSecond, nWorkCode = 0;
            // Each successful call yields one record, and the loop ends when the SDK returns
            // false. Any failure during the walk simply ends the list, and the method still
            // returns 0.
            while (m_Sdk.GetGeneralLogData(MachineNo, out strPin, out nVerify, out nState, out nYear, out nMonth, out nDay, out nHour, out nMinute, out nSecond, ref nWorkCode))
            {
                ObjTransAction aTransAction = new ObjTransAction();
                aTransAction.Pin = strPin;
                aTransAction.Cardno = "";
                aTransAction.DoorID = "1";
                // The DateTime constructor throws on impossible field values, so a record with,
                // for example, month 0 stops the whole read with an exception.
                aTransAction.Time_second = new DateTime(nYear, nMonth, nDay, nHour, nMinute, nSecond).ToString("yyyy-MM-dd HH:mm:ss");
                // Codes other than 0, 1 and 2 map to UNKNOW; for example, verify mode 15 gives
                // VerifiedType.UNKNOW.
                aTransAction.Verified = nVerify == 0 ? VerifiedType.PW : nVerify == 1 ? VerifiedType.FP : nVerify == 2 ? VerifiedType.RF : VerifiedType.UNKNOW;
                // State 7 is treated as an unregistered event; every other state is treated as
                // normal.
                aTransAction.EventType = nState == 7 ? EventType.UNREGISTERED_TYPE : EventType.NORMAL_TYPE;
                // States 0, 3 and 4 fall in class 0, states 1, 2 and 5 in class 1, and all other
                // states in class 2.
                int t = (nState == 0 || nState == 3 || nState == 4) ? 0 : (nState == 1 || nState == 2 || nState == 5) ? 1 : 2;
                // For example, state 5 gives class 1 and (5 << 4) | 1 = 81, stored as "81"; state
                // 7 gives (7 << 4) | 2 = 114.
                aTransAction.InOutState = ((nState << 4) | t).ToString();
                lstTransaction.Add(aTransAction);
            }
            return 0;
        }

        public int ClearGLog()
        {
            return Result(m_Sdk.ClearData(MachineNo, Keeper.DATA_ATTLOG));
        }
        #endregion

        #region Users
        public int GetAllUserInfo(out List<ObjUser> lstUser)
        {
            lstUser = new List<ObjUser>();
            if (!m_Sdk.ReadAllUserID(MachineNo))
                return LastError();

            string strPin, strName, strPassword, strCard;
            int nPrivilege;
            bool bEnabled;
            while (m_Sdk.GetAllUserInfo(MachineNo, out strPin, out strName, out strPassword, out nPrivilege, out bEnabled, out strCard))
            {
                ObjUser aUser = new ObjUser();
                aUser.Pin = strPin;
                aUser.Name = strName;
                aUser.Password = strPassword;
                aUser.Privilege = nPrivilege;
                aUser.CardNo = strCard;
                lstUser.Add(aUser);
            }
            return 0;
        }

        /// <summary>
        /// Writes the users. A user's Group (its multi-card group id) is mapped to the terminal's group through
        /// dicPullGroupId_StdGroupId; an unmapped one leaves the terminal's group as it is. Access dates go out
        /// only when set.
        /// </summary>
        public int SetUserInfo(List<ObjUser> lstUser, Dictionary<int, int> dicPullGroupId_StdGroupId)
        {
            foreach (ObjUser aUser in lstUser)
            {
                // Every user is written as enabled; the user record goes first, then the group,
                // then the valid dates.
                if (!m_Sdk.SetUserInfo(MachineNo, aUser.Pin, aUser.Name, aUser.Password, aUser.Privilege, true, aUser.CardNo))
                    return LastError();

                int nPullGroup, nStdGroup;
                // All three checks must pass before a group is written: a map exists, Group parses
                // as a number, and that number is a key. For example, Group "3" with map {3 → 2}
                // puts the user in terminal group 2.
                if (null != dicPullGroupId_StdGroupId && Int32.TryParse(aUser.Group, out nPullGroup)
                    && dicPullGroupId_StdGroupId.TryGetValue(nPullGroup, out nStdGroup))
                {
                    if (!m_Sdk.SetUserGroup(MachineNo, aUser.Pin, nStdGroup))
                        return LastError();
                }

                // EndTime is sent as given whenever StartTime is set, and nothing is sent when
                // StartTime is null or empty.
                if (!String.IsNullOrEmpty(aUser.StartTime) && !m_Sdk.SetUserValidDate(MachineNo, aUser.Pin, aUser.StartTime, aUser.EndTime))
                    return LastError();
            }
            return 0;
        }

        public int SetUserInfoEx(List<UserVerifyType> lstUserVT)
        {
            foreach (UserVerifyType aUserVT in lstUserVT)
            {
                if (!m_Sdk.SetUserVerifyMode(MachineNo, aUserVT.Pin, aUserVT.VerifyMode))
                    return LastError();
            }
            return 0;
        }

        /// <summary>
        /// Gives each user its own time zones (all 0: the group's).
        /// </summary>
        public int SetUserTimeZone(List<ObjUserAuthorize> lstAuthorize)
        {
            foreach (ObjUserAuthorize aAuthorize in lstAuthorize)
            {
                if (!m_Sdk.SetUserTZ(MachineNo, aAuthorize.Pin, aAuthorize.TimeZone1, aAuthorize.TimeZone2, aAuthorize.TimeZone3))
                    return LastError();
            }
            return 0;
        }

        /// <summary>
        /// Users the terminal does not have are passed over.
        /// </summary>
        public int DeleteUserInfo(List<ObjUser> lstUser)
        {
            foreach (ObjUser aUser in lstUser)
            {
                // A missing user is not treated as a failure; any other error stops the loop, and
                // the users before it are already deleted.
                if (!m_Sdk.DeleteUser(MachineNo, aUser.Pin) && LastError() != Keeper.ERR_NOT_FOUND)
                    return LastError();
            }
            return 0;
        }

        public int ClearUser()
        {
            return Result(m_Sdk.ClearData(MachineNo, Keeper.DATA_USER));
        }

        public int ClearAdministrators()
        {
            return Result(m_Sdk.ClearAdministrators(MachineNo));
        }

        /// <summary>
        /// Sends the photo of each user that has one.
        /// </summary>
        public int UploadUserPhoto(List<UserInfo> lstUser)
        {
            foreach (UserInfo aUser in lstUser)
            {
                // Users with a null or zero-length photo are skipped and do not count as failures.
                if (null == aUser.Photo || aUser.Photo.Length == 0)
                    continue;
                if (!m_Sdk.SetUserPhoto(MachineNo, aUser.BadgeNumber, aUser.Photo))
                    return LastError();
            }
            return 0;
        }

        /// <summary>
        /// Puts each user in the terminal group mapped from its multi-card group (group 1 when unmapped).
        /// </summary>
        public int SetUserGroup(List<UserInfo> lstUser, Dictionary<int, int> dicMCGroupId_GroupId)
        {
            foreach (UserInfo aUser in lstUser)
            {
                int nGroup;
                // Both a null map and a missing key fall back to group 1, so every user in the
                // list gets a group written.
                if (null == dicMCGroupId_GroupId || !dicMCGroupId_GroupId.TryGetValue(aUser.MorecardGroupId, out nGroup))
                    nGroup = 1;
                if (!m_Sdk.SetUserGroup(MachineNo, aUser.BadgeNumber, nGroup))
                    return LastError();
            }
            return 0;
        }
        #endregion

        #region Fingerprints
        /// <summary>
        /// A finger the terminal does not have gives 0 and a null template.
        /// </summary>
        public int GetUserFPTemplate(int Pin, int FingerId, out ObjTemplateV10 Template)
        {
            Template = null;
            int nFlag, nLength;
            string strTemplate;
            // A missing finger counts as success with Template left null; any other error is
            // returned with Template null as well.
            if (!m_Sdk.GetUserTmpStr(MachineNo, Pin.ToString(), FingerId, out nFlag, out strTemplate, out nLength))
                return LastError() == Keeper.ERR_NOT_FOUND ? 0 : LastError();

            Template = new ObjTemplateV10();
            Template.Pin = Pin.ToString();
            Template.FingerID = (FingerType)FingerId;
            Template.Valid = (ValidType)nFlag;
            Template.Template = strTemplate;
            Template.Size = nLength;
            return 0;
        }

        public int GetAllUserFPTemplate(out List<ObjTemplateV10> lstTemplate)
        {
            lstTemplate = new List<ObjTemplateV10>();
            if (!m_Sdk.ReadAllUserID(MachineNo))
                return LastError();

            string strPin, strName, strPassword, strCard, strTemplate;
            int nPrivilege, nFlag, nLength;
            bool bEnabled;
            while (m_Sdk.GetAllUserInfo(MachineNo, out strPin, out strName, out strPassword, out nPrivilege, out bEnabled, out strCard))
            {
                // Finger indexes 0 to 9 are probed for each user, and missing fingers are skipped;
                // this call sits inside the user enumeration started by ReadAllUserID.
                for (int nFinger = 0; nFinger < 10; nFinger++)
                {
                    // Any error other than not-found stops the whole read, and the templates
                    // gathered so far stay in the list.
                    if (!m_Sdk.GetUserTmpStr(MachineNo, strPin, nFinger, out nFlag, out strTemplate, out nLength))
                    {
                        if (LastError() == Keeper.ERR_NOT_FOUND)
                            continue;
                        return LastError();
                    }
                    ObjTemplateV10 aTemplate = new ObjTemplateV10();
                    aTemplate.Pin = strPin;
                    aTemplate.FingerID = (FingerType)nFinger;
                    aTemplate.Valid = (ValidType)nFlag;
                    aTemplate.Template = strTemplate;
                    aTemplate.Size = nLength;
                    lstTemplate.Add(aTemplate);
                }
            }
            return 0;
        }

        /// <summary>
        /// Version 9 terminals take TempPlate, the others TEMPLATE4; a template without those bytes is passed
        /// over. Flag 3 is a duress finger, anything else an ordinary one; the finger is the low four bits of
        /// FINGERID.
        /// </summary>
        public int SetUserFPTemplate(List<Template> lstTemplate)
        {
            foreach (Template aTemplate in lstTemplate)
            {
                // FpVersion decides which byte field is sent, so a record that has only the other
                // field's bytes is skipped for this terminal.
                byte[] data = m_Device.FpVersion == 9 ? aTemplate.TempPlate : aTemplate.TEMPLATE4;
                if (null == data || data.Length == 0)
                    continue;
                // Only flag 3 is kept; every other flag value, including 0 and 2, is sent as 1.
                int nFlag = aTemplate.Flag == 3 ? 3 : 1;
                // Only the low four bits of FINGERID are kept, so 0x13 (19) becomes finger 3. The
                // template bytes are sent as Base64 text.
                if (!m_Sdk.SetUserTmpStr(MachineNo, aTemplate.Pin, aTemplate.FINGERID & 0xf, nFlag, Convert.ToBase64String(data)))
                    return LastError();
            }
            return 0;
        }

        /// <summary>
        /// Fingers the terminal does not have are passed over.
        /// </summary>
        public int DeleteUserFPTemplate(List<Template> lstTemplate)
        {
            foreach (Template aTemplate in lstTemplate)
            {
                if (!m_Sdk.DelUserTmp(MachineNo, aTemplate.Pin, aTemplate.FINGERID & 0xf) && LastError() != Keeper.ERR_NOT_FOUND)
                    return LastError();
            }
            return 0;
        }

        public int ClearFPTemplate()
        {
            return Result(m_Sdk.ClearData(MachineNo, Keeper.DATA_FINGERPRINT));
        }
        #endregion

        #region Faces
        public int GetAllUserFaceTemplate(out List<ObjFaceTemp> lstFace)
        {
            lstFace = new List<ObjFaceTemp>();
            if (!m_Sdk.ReadAllUserID(MachineNo))
                return LastError();

            string strPin, strName, strPassword, strCard;
            int nPrivilege;
            bool bEnabled;
            while (m_Sdk.GetAllUserInfo(MachineNo, out strPin, out strName, out strPassword, out nPrivilege, out bEnabled, out strCard))
            {
                string strFace = "";
                int nLength = 0;
                // Faces are read only under MergedFaceIndex; users without a merged record are
                // skipped, and any other error stops the read.
                if (!m_Sdk.GetUserFaceStr(MachineNo, strPin, MergedFaceIndex, ref strFace, ref nLength))
                {
                    if (LastError() == Keeper.ERR_NOT_FOUND)
                        continue;
                    return LastError();
                }
                // Valid is always reported as 1, because the SDK call gives no validity flag.
                lstFace.Add(new ObjFaceTemp() { Pin = strPin, FaceID = MergedFaceIndex, Face = strFace, Size = nLength, Valid = 1 });
            }
            return 0;
        }

        public int SetUserFaceTemplate(List<ObjFaceTemp> lstFace)
        {
            foreach (ObjFaceTemp aFace in lstFace)
            {
                // Each face is written under its own FaceID, unlike reading and deleting, which
                // always use MergedFaceIndex.
                if (!m_Sdk.SetUserFaceStr(MachineNo, aFace.Pin, aFace.FaceID, aFace.Face))
                    return LastError();
            }
            return 0;
        }

        /// <summary>
        /// Deleting any face of a user deletes the user's merged face record; users without one are passed over.
        /// </summary>
        public int DeleteUserFaceTemplate(List<ObjFaceTemp> lstFace)
        {
            foreach (ObjFaceTemp aFace in lstFace)
            {
                if (!m_Sdk.DelUserFace(MachineNo, aFace.Pin, MergedFaceIndex) && LastError() != Keeper.ERR_NOT_FOUND)
                    return LastError();
            }
            return 0;
        }

        public int ClearFaceTemplate()
        {
            return Result(m_Sdk.ClearData(MachineNo, Keeper.DATA_FACE));
        }
        #endregion

        #region Time zones, groups, unlock groups, holidays
        /// <summary>
        /// time zone number → 56 digits
        /// </summary>
        public int SetTimeZone(Dictionary<int, string> dicTimeZone)
        {
            foreach (KeyValuePair<int, string> aTimeZone in dicTimeZone)
            {
                // The dictionary key is the time zone number and the value is sent unchanged; the
                // order follows the dictionary's enumeration.
                if (!m_Sdk.SetTZInfo(MachineNo, aTimeZone.Key, aTimeZone.Value))
                    return LastError();
            }
            return 0;
        }

        public int SetGroup(List<Group> lstGroup)
        {
            foreach (Group aGroup in lstGroup)
            {
                if (!m_Sdk.SetGroupTZ(MachineNo, aGroup.GroupNo, aGroup.TimeZoneId1, aGroup.TimeZoneId2, aGroup.TimeZoneId3, aGroup.ValidOnHoliday, aGroup.VerifyMode))
                    return LastError();
            }
            return 0;
        }

        public int SetUnlockGroup(List<ObjMultimCard> lstMultiGroup)
        {
            foreach (ObjMultimCard aMultimCard in lstMultiGroup)
            {
                // Fields that are empty or not numeric become 0 through ToInt rather than failing.
                if (!m_Sdk.SetUnlockGroup(MachineNo, ToInt(aMultimCard.Index), ToInt(aMultimCard.Group1), ToInt(aMultimCard.Group2),
                    ToInt(aMultimCard.Group3), ToInt(aMultimCard.Group4), ToInt(aMultimCard.Group5)))
                    return LastError();
            }
            return 0;
        }

        /// <summary>
        /// Holidays without a number are numbered by their place in the list.
        /// </summary>
        public int SetHoliday(List<AccHolidays> lstHoliday)
        {
            for (int i = 0; i < lstHoliday.Count; i++)
            {
                AccHolidays aHoliday = lstHoliday[i];
                // For example, the third entry with HolidayNo 0 becomes holiday 3. An explicit
                // number can collide with one generated from a list position.
                int nNo = aHoliday.HolidayNo > 0 ? aHoliday.HolidayNo : i + 1;
                // Only the month and day of each date are sent, so the year has no effect on the
                // terminal.
                if (!m_Sdk.SetHoliday(MachineNo, nNo, aHoliday.start_date.Month, aHoliday.start_date.Day,
                    aHoliday.end_date.Month, aHoliday.end_date.Day, aHoliday.HolidayTZ))
                    return LastError();
            }
            return 0;
        }
        #endregion

        #region Real-time events
        public int RegEvent(RegRTEventCode Code)
        {
            return Result(m_Sdk.RegEvent(MachineNo, (int)Code));
        }

        /// <summary>
        /// Raises the events the terminal has kept since the last call.
        /// </summary>
        public int RaiseRTEvent()
        {
            // ReadRTLog must succeed before GetRTLog can be walked; its failure code is returned
            // without reading anything.
            if (!m_Sdk.ReadRTLog(MachineNo))
                return LastError();

            // The loop has no body: it only pulls records until GetRTLog returns false. Nothing is
            // collected here; callers receive events only through the Keeper events forwarded in
            // the constructor.
            while (m_Sdk.GetRTLog(MachineNo))
            {
            }
            return 0;
        }
        #endregion

        #region Enrolment
        public int StartEnroll(string Pin, int FingerId, int Flag)
        {
            // Any running enrol or identify operation is cancelled first. If the cancel fails, its
            // error is returned and enrolment is not started.
            if (!m_Sdk.CancelOperation())
                return LastError();
            return Result(m_Sdk.StartEnrollEx(Pin, FingerId, Flag));
        }

        public int StartIdentify()
        {
            return Result(m_Sdk.StartIdentify());
        }

        public int CancelOperation()
        {
            return Result(m_Sdk.CancelOperation());
        }
        #endregion

        #region Maintenance
        public int ClearKeeperData()
        {
            return Result(m_Sdk.ClearKeeperData(MachineNo));
        }

        public int UpdateFirmware(string FileName)
        {
            return Result(m_Sdk.UpdateFirmware(MachineNo, FileName));
        }

        /// <summary>
        /// The time-out (seconds) bounds the transfer on a real line; the SDK call itself takes none.
        /// </summary>
        public int SendFile(string FileName, int EnabledTimeOut)
        {
            return Result(m_Sdk.SendFile(MachineNo, FileName));
        }
        #endregion

        #region Helpers
        private int GetIntOption(string OptionName, int Default)
        {
            string strValue;
            int nValue;
            // Both a failed query and a non-numeric value fall back to Default. Each property read
            // asks the terminal again, and nothing is cached.
            if (m_Sdk.GetSysOption(MachineNo, OptionName, out strValue) && Int32.TryParse(strValue, out nValue))
                return nValue;
            return Default;
        }

        private static int ToInt(string Value)
        {
            int nValue;
            // A failed parse leaves nValue at 0, so null, "" and "abc" all give 0.
            Int32.TryParse(Value, out nValue);
            return nValue;
        }

        private int Result(bool ok)
        {
            // This keeps the one convention used by every public method: 0 for success, and
            // LastError otherwise.
            return ok ? 0 : LastError();
        }

        /// <summary>
        /// The SDK's error code, never 0 for a failed call.
        /// </summary>
        private int LastError()
        {
            int nError = 0;
            m_Sdk.GetLastError(ref nError);
            // A code of 0 or a positive code after a failed call is reported as -1, so a failure
            // never looks like success.
            return nError < 0 ? nError : -1;
        }
        #endregion
    }
}
