// Stand-in for the standalone terminal SDK's COM component (the object STDDevComm drives), which can't be had
// here: only the members STDDevComm calls, working on the in-memory Terminal at the connected address. As with the
// COM object, each call names the machine number, returns true on success and leaves an error code for
// GetLastError otherwise; real-time events wait on the terminal until ReadRTLog/GetRTLog raise them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace OBMEVAN.Devices.zkemkeeper
{
    /// <summary>
    /// One SDK session with a terminal.
    /// </summary>
    public class Keeper
    {
        #region 错误码
        /// <summary>
        /// Not connected, or the terminal does not answer.
        /// </summary>
        public const int ERR_NO_CONNECTION = -1;
        /// <summary>
        /// The communication key does not match the terminal's.
        /// </summary>
        public const int ERR_COMM_KEY = -2;
        /// <summary>
        /// No such record or option.
        /// </summary>
        public const int ERR_NOT_FOUND = -3;
        /// <summary>
        /// A value the terminal does not accept.
        /// </summary>
        public const int ERR_PARAMETER = -4;
        /// <summary>
        /// The terminal's memory for that data is full.
        /// </summary>
        public const int ERR_NO_SPACE = -5;
        #endregion

        #region ClearData 的数据类别
        public const int DATA_ATTLOG = 1;
        public const int DATA_FINGERPRINT = 2;
        public const int DATA_USER = 3;
        public const int DATA_FACE = 4;
        #endregion

        #region 事件
        public delegate void HIDNumEventHandler(int CardNumber);
        public delegate void AlarmEventHandler(int AlarmType, int EnrollNumber, int Verified);
        public delegate void AttTransactionEventHandler(string EnrollNumber, int IsInValid, int AttState, int VerifyMethod, int Year, int Month, int Day, int Hour, int Minute, int Second, int WorkCode);
        public delegate void DoorEventHandler(int EventType);
        public delegate void VerifyEventHandler(int UserID);
        public delegate void ConnectedEventHandler();
        public delegate void DisConnectedEventHandler();
        public delegate void FingerFeatureEventHandler(int Score);
        public delegate void EnrollFingerEventHandler(string EnrollNumber, int FingerIndex, int ActionResult, int TemplateLength);

        public event HIDNumEventHandler OnHIDNum;
        public event AlarmEventHandler OnAlarm;
        public event AttTransactionEventHandler OnAttTransaction;
        public event DoorEventHandler OnDoor;
        public event VerifyEventHandler OnVerify;
        public event ConnectedEventHandler OnConnected;
        public event DisConnectedEventHandler OnDisConnected;
        public event FingerFeatureEventHandler OnFingerFeature;
        public event EnrollFingerEventHandler OnEnrollFinger;

        internal void RaiseHIDNum(int c) { var h = OnHIDNum; if (h != null) h(c); }
        internal void RaiseAlarm(int t, int e, int v) { var h = OnAlarm; if (h != null) h(t, e, v); }
        internal void RaiseAttTransaction(string e, int i, int s, int v, int y, int mo, int d, int h, int mi, int se, int w) { var a = OnAttTransaction; if (a != null) a(e, i, s, v, y, mo, d, h, mi, se, w); }
        internal void RaiseDoor(int c) { var h = OnDoor; if (h != null) h(c); }
        internal void RaiseVerify(int u) { var h = OnVerify; if (h != null) h(u); }
        internal void RaiseFingerFeature(int s) { var h = OnFingerFeature; if (h != null) h(s); }
        internal void RaiseEnrollFinger(string e, int f, int r, int l) { var h = OnEnrollFinger; if (h != null) h(e, f, r, l); }
        #endregion

        private Terminal m_Terminal;
        private bool m_Connected;
        private int m_CommKey;
        private int m_LastError;
        private int m_EventMask;
        private readonly Queue<Action<Keeper>> m_Pending = new Queue<Action<Keeper>>();
        private readonly Queue<Action<Keeper>> m_RTLogs = new Queue<Action<Keeper>>();
        private Queue<Terminal.User> m_UserCursor;
        private Queue<Terminal.AttLog> m_LogCursor;

        #region 连接
        public bool SetCommKey(int CommKey)
        {
            m_CommKey = CommKey;
            return true;
        }

        public bool ConnectNet(string IPAdd, int Port)
        {
            return Connect(Terminal.At(IPAdd, Port));
        }

        public bool ConnectCom(int ComPort, int MachineNumber, int BaudRate)
        {
            // BaudRate is ignored here, and the port and machine number only pick a terminal from
            // the in-memory table; the COM component opens the serial port at that rate.
            return Connect(Terminal.At("COM" + ComPort + "#" + MachineNumber));
        }

        private bool Connect(Terminal t)
        {
            Disconnect();
            lock (t)
            {
                if (!t.m_PoweredOn)
                    return Fail(ERR_NO_CONNECTION);
                if (t.m_CommKey != 0 && t.m_CommKey != m_CommKey)
                    return Fail(ERR_COMM_KEY);
                m_Terminal = t;
                m_Connected = true;
                t.Attach(this);
            }
            var h = OnConnected;
            if (h != null) h();
            return Ok();
        }

        public void Disconnect()
        {
            if (!m_Connected)
                return;
            lock (m_Terminal)
            {
                m_Terminal.Detach(this);
            }
            Dropped();
            var h = OnDisConnected;
            if (h != null) h();
        }

        /// <summary>
        /// The terminal dropped the connection (restart, power-off) or the caller disconnected.
        /// </summary>
        internal void Dropped()
        {
            m_Connected = false;
            m_EventMask = 0;
            lock (m_Pending)
            {
                m_Pending.Clear();
            }
            m_RTLogs.Clear();
        }

        public void GetLastError(ref int dwErrorCode)
        {
            dwErrorCode = m_LastError;
        }

        public bool GetSDKVersion(ref string Version)
        {
            // A fixed text here; the COM component reports its own version.
            Version = "1.0 (stand-in)";
            return true;
        }
        #endregion

        #region 设备控制
        public bool RestartDevice(int dwMachineNumber)
        {
            // A restart is instant here: the terminal stays powered and only drops its sessions,
            // so a reconnect succeeds at once, while a real terminal can't be reached until it has
            // booted again.
            return PowerCycle(true);
        }

        public bool PowerOffDevice(int dwMachineNumber)
        {
            return PowerCycle(false);
        }

        private bool PowerCycle(bool on)
        {
            if (!Online())
                return false;
            lock (m_Terminal)
            {
                m_Terminal.m_PoweredOn = on;
                m_Terminal.DropSessions();
            }
            var h = OnDisConnected;
            if (h != null) h();
            return Ok();
        }

        /// <summary>
        /// Unlocks the door for Delay seconds.
        /// </summary>
        public bool ACUnlock(int dwMachineNumber, int Delay)
        {
            if (!Online())
                return false;
            if (Delay < 0)
                return Fail(ERR_PARAMETER);
            lock (m_Terminal)
            {
                m_Terminal.m_UnlockedUntil = DateTime.Now.AddSeconds(Delay);
            }
            return Ok();
        }

        public bool GetDoorState(int dwMachineNumber, ref int State)
        {
            if (!Online())
                return false;
            State = m_Terminal.DoorState;
            return Ok();
        }

        public bool SetDeviceTime(int dwMachineNumber)
        {
            if (!Online())
                return false;
            m_Terminal.m_ClockOffset = TimeSpan.Zero;
            return Ok();
        }

        public bool SetDeviceTime2(int dwMachineNumber, int Year, int Month, int Day, int Hour, int Minute, int Second)
        {
            if (!Online())
                return false;
            DateTime t;
            try
            {
                t = new DateTime(Year, Month, Day, Hour, Minute, Second);
            }
            catch (ArgumentOutOfRangeException)
            {
                return Fail(ERR_PARAMETER);
            }
            m_Terminal.m_ClockOffset = t - DateTime.Now;
            return Ok();
        }

        public bool SetDeviceCommKey(int dwMachineNumber, int CommKey)
        {
            if (!Online())
                return false;
            m_Terminal.m_CommKey = CommKey;
            return Ok();
        }

        public bool SetDeviceIP(int dwMachineNumber, string IPAddr)
        {
            System.Net.IPAddress ip;
            if (!Online())
                return false;
            if (!System.Net.IPAddress.TryParse(IPAddr, out ip))
                return Fail(ERR_PARAMETER);
            lock (m_Terminal)
            {
                m_Terminal.MoveTo(IPAddr);
            }
            return Ok();
        }

        public bool UpdateFirmware(int dwMachineNumber, string FileName)
        {
            // The firmware is only stored among the terminal's files, as SendFile does, and
            // nothing else about the terminal changes, its ~FirmVer option included; the COM call
            // has the terminal install the new firmware.
            return SendFile(dwMachineNumber, FileName);
        }

        public bool SendFile(int dwMachineNumber, string FileName)
        {
            if (!Online())
                return false;
            if (!File.Exists(FileName))
                return Fail(ERR_PARAMETER);
            byte[] data = File.ReadAllBytes(FileName);
            lock (m_Terminal)
            {
                m_Terminal.m_Files[Path.GetFileName(FileName)] = data;
            }
            return Ok();
        }
        #endregion

        #region 参数与状态
        public bool GetSysOption(int dwMachineNumber, string Option, out string Value)
        {
            Value = "";
            if (!Online())
                return false;
            lock (m_Terminal)
            {
                if (!m_Terminal.m_Options.TryGetValue(Option, out Value))
                {
                    Value = "";
                    return Fail(ERR_NOT_FOUND);
                }
            }
            return Ok();
        }

        public bool SetSysOption(int dwMachineNumber, string Option, string Value)
        {
            if (!Online())
                return false;
            if (string.IsNullOrEmpty(Option) || Value == null)
                return Fail(ERR_PARAMETER);
            lock (m_Terminal)
            {
                m_Terminal.m_Options[Option] = Value;
            }
            return Ok();
        }

        /// <summary>
        /// Makes the terminal take up options just written (its network settings in particular).
        /// </summary>
        public bool RefreshData(int dwMachineNumber)
        {
            if (!Online())
                return false;
            lock (m_Terminal)
            {
                string ip;
                if (m_Terminal.m_Options.TryGetValue("IPAddress", out ip))
                    m_Terminal.MoveTo(ip);
            }
            return Ok();
        }

        public bool GetDeviceInfo(int dwMachineNumber, int dwInfo, ref int dwValue)
        {
            if (!Online())
                return false;
            lock (m_Terminal)
            {
                if (!m_Terminal.m_Info.TryGetValue(dwInfo, out dwValue))
                    return Fail(ERR_PARAMETER);
            }
            return Ok();
        }

        public bool SetDeviceInfo(int dwMachineNumber, int dwInfo, int dwValue)
        {
            if (!Online())
                return false;
            lock (m_Terminal)
            {
                if (!m_Terminal.m_Info.ContainsKey(dwInfo))
                    return Fail(ERR_PARAMETER);
                m_Terminal.m_Info[dwInfo] = dwValue;
            }
            return Ok();
        }

        /// <summary>
        /// False for a non-TFT terminal and for a failed call (GetLastError tells them apart).
        /// </summary>
        public bool IsTFTMachine(int dwMachineNumber)
        {
            string v;
            return GetSysOption(dwMachineNumber, "~IsTFT", out v) && v == "1";
        }

        /// <summary>
        /// Status codes: 1 administrators, 2 users, 3 fingerprints, 4 passwords, 6 attendance records,
        /// 7/8/9 fingerprint/user/record capacity, 10/11/12 what is left of them, 21 faces, 22 face capacity,
        /// 23 auxiliary inputs.
        /// </summary>
        public bool GetDeviceStatus(int dwMachineNumber, int dwStatus, ref int dwValue)
        {
            if (!Online())
                return false;
            lock (m_Terminal)
            {
                List<Terminal.User> users = m_Terminal.m_Users;
                int fingers = users.Sum(u => u.Fingers.Count);
                int faces = users.Sum(u => u.Faces.Count);
                switch (dwStatus)
                {
                    case 1: dwValue = users.Count(u => u.Privilege > 0); break;
                    case 2: dwValue = users.Count; break;
                    case 3: dwValue = fingers; break;
                    case 4: dwValue = users.Count(u => u.Password != ""); break;
                    case 6: dwValue = m_Terminal.m_Logs.Count; break;
                    case 7: dwValue = Terminal.MaxFingers; break;
                    case 8: dwValue = Terminal.MaxUsers; break;
                    case 9: dwValue = Terminal.MaxLogs; break;
                    case 10: dwValue = Terminal.MaxFingers - fingers; break;
                    case 11: dwValue = Terminal.MaxUsers - users.Count; break;
                    case 12: dwValue = Terminal.MaxLogs - m_Terminal.m_Logs.Count; break;
                    case 21: dwValue = faces; break;
                    case 22: dwValue = Terminal.MaxFaces; break;
                    case 23: dwValue = 0; break;
                    default: return Fail(ERR_PARAMETER);
                }
            }
            return Ok();
        }

        public bool GetFirmwareVersion(int dwMachineNumber, ref string Version)
        {
            string v;
            if (!GetSysOption(dwMachineNumber, "~FirmVer", out v))
                return false;
            Version = v;
            return true;
        }

        public bool GetSerialNumber(int dwMachineNumber, out string SerialNumber)
        {
            return GetSysOption(dwMachineNumber, "~SerialNumber", out SerialNumber);
        }

        public bool GetCardFun(int dwMachineNumber, ref int CardFun)
        {
            string v;
            if (!GetSysOption(dwMachineNumber, "~CardFun", out v))
                return false;
            int.TryParse(v, out CardFun);
            return true;
        }

        public bool GetDeviceIP(int dwMachineNumber, ref string IPAddr)
        {
            string v;
            if (!GetSysOption(dwMachineNumber, "IPAddress", out v))
                return false;
            IPAddr = v;
            return true;
        }
        #endregion

        #region 考勤记录
        public bool ReadGeneralLogData(int dwMachineNumber)
        {
            if (!Online())
                return false;
            lock (m_Terminal)
            {
                m_LogCursor = new Queue<Terminal.AttLog>(m_Terminal.m_Logs);
            }
            return Ok();
        }

        public bool GetGeneralLogData(int dwMachineNumber, out string EnrollNumber, out int VerifyMode, out int InOutMode, out int Year, out int Month, out int Day, out int Hour, out int Minute, out int Second, ref int WorkCode)
        {
            EnrollNumber = "";
            VerifyMode = InOutMode = Year = Month = Day = Hour = Minute = Second = 0;
            if (m_LogCursor == null || m_LogCursor.Count == 0)
                return Fail(ERR_NOT_FOUND);
            Terminal.AttLog log = m_LogCursor.Dequeue();
            EnrollNumber = log.Pin;
            VerifyMode = log.VerifyMode;
            InOutMode = log.State;
            Year = log.Time.Year;
            Month = log.Time.Month;
            Day = log.Time.Day;
            Hour = log.Time.Hour;
            Minute = log.Time.Minute;
            Second = log.Time.Second;
            WorkCode = log.WorkCode;
            return Ok();
        }
        #endregion

        #region 用户
        public bool ReadAllUserID(int dwMachineNumber)
        {
            if (!Online())
                return false;
            lock (m_Terminal)
            {
                m_UserCursor = new Queue<Terminal.User>(m_Terminal.m_Users);
            }
            return Ok();
        }

        public bool GetAllUserInfo(int dwMachineNumber, out string EnrollNumber, out string Name, out string Password, out int Privilege, out bool Enabled, out string CardNumber)
        {
            EnrollNumber = Name = Password = CardNumber = "";
            Privilege = 0;
            Enabled = false;
            if (m_UserCursor == null || m_UserCursor.Count == 0)
                return Fail(ERR_NOT_FOUND);
            Terminal.User u = m_UserCursor.Dequeue();
            EnrollNumber = u.Pin;
            Name = u.Name;
            Password = u.Password;
            Privilege = u.Privilege;
            Enabled = u.Enabled;
            CardNumber = u.Card;
            return Ok();
        }

        /// <summary>
        /// Adds the user, or changes the one with that number.
        /// </summary>
        public bool SetUserInfo(int dwMachineNumber, string EnrollNumber, string Name, string Password, int Privilege, bool Enabled, string CardNumber)
        {
            if (!Online())
                return false;
            if (string.IsNullOrEmpty(EnrollNumber))
                return Fail(ERR_PARAMETER);
            lock (m_Terminal)
            {
                Terminal.User u = m_Terminal.m_Users.FirstOrDefault(x => x.Pin == EnrollNumber);
                if (u == null)
                {
                    if (m_Terminal.m_Users.Count >= Terminal.MaxUsers)
                        return Fail(ERR_NO_SPACE);
                    u = new Terminal.User() { Pin = EnrollNumber };
                    m_Terminal.m_Users.Add(u);
                }
                u.Name = Name ?? "";
                u.Password = Password ?? "";
                u.Privilege = Privilege;
                u.Enabled = Enabled;
                u.Card = CardNumber ?? "";
            }
            return Ok();
        }

        public bool SetUserGroup(int dwMachineNumber, string EnrollNumber, int GroupNo)
        {
            return EditUser(EnrollNumber, u => u.Group = GroupNo);
        }

        public bool SetUserValidDate(int dwMachineNumber, string EnrollNumber, string StartDate, string EndDate)
        {
            return EditUser(EnrollNumber, u => { u.StartDate = StartDate; u.EndDate = EndDate; });
        }

        public bool SetUserVerifyMode(int dwMachineNumber, string EnrollNumber, int VerifyMode)
        {
            return EditUser(EnrollNumber, u => u.VerifyMode = VerifyMode);
        }

        /// <summary>
        /// The user's own time zones; all three 0 puts the user back on the group's time zones.
        /// </summary>
        public bool SetUserTZ(int dwMachineNumber, string EnrollNumber, int TZ1, int TZ2, int TZ3)
        {
            return EditUser(EnrollNumber, u => u.TimeZones = new int[] { TZ1, TZ2, TZ3 });
        }

        public bool SetUserPhoto(int dwMachineNumber, string EnrollNumber, byte[] Photo)
        {
            return EditUser(EnrollNumber, u => u.Photo = (byte[])Photo.Clone());
        }

        /// <summary>
        /// Deletes the user with the user's fingerprints, faces and photo.
        /// </summary>
        public bool DeleteUser(int dwMachineNumber, string EnrollNumber)
        {
            if (!Online())
                return false;
            lock (m_Terminal)
            {
                if (m_Terminal.m_Users.RemoveAll(u => u.Pin == EnrollNumber) == 0)
                    return Fail(ERR_NOT_FOUND);
            }
            return Ok();
        }

        public bool ClearAdministrators(int dwMachineNumber)
        {
            if (!Online())
                return false;
            lock (m_Terminal)
            {
                foreach (Terminal.User u in m_Terminal.m_Users)
                    u.Privilege = 0;
            }
            return Ok();
        }

        private bool EditUser(string pin, Action<Terminal.User> edit)
        {
            if (!Online())
                return false;
            lock (m_Terminal)
            {
                Terminal.User u = m_Terminal.m_Users.FirstOrDefault(x => x.Pin == pin);
                if (u == null)
                    return Fail(ERR_NOT_FOUND);
                edit(u);
            }
            return Ok();
        }
        #endregion

        #region 指纹与面部
        /// <summary>
        /// Template is Base64; Flag 1 an ordinary finger, 3 a duress finger.
        /// </summary>
        public bool GetUserTmpStr(int dwMachineNumber, string EnrollNumber, int FingerIndex, out int Flag, out string Template, out int Length)
        {
            Flag = Length = 0;
            Template = "";
            if (!Online())
                return false;
            lock (m_Terminal)
            {
                Terminal.User u = m_Terminal.m_Users.FirstOrDefault(x => x.Pin == EnrollNumber);
                KeyValuePair<int, byte[]> f;
                if (u == null || !u.Fingers.TryGetValue(FingerIndex, out f))
                    return Fail(ERR_NOT_FOUND);
                Flag = f.Key;
                Template = Convert.ToBase64String(f.Value);
                Length = f.Value.Length;
            }
            return Ok();
        }

        public bool SetUserTmpStr(int dwMachineNumber, string EnrollNumber, int FingerIndex, int Flag, string Template)
        {
            byte[] data;
            if (FingerIndex < 0 || FingerIndex > 9 || string.IsNullOrEmpty(Template))
                return Fail(ERR_PARAMETER);
            try
            {
                data = Convert.FromBase64String(Template);
            }
            catch (FormatException)
            {
                return Fail(ERR_PARAMETER);
            }
            if (Online() && m_Terminal.m_Users.Sum(u => u.Fingers.Count) >= Terminal.MaxFingers)
                return Fail(ERR_NO_SPACE);
            return EditUser(EnrollNumber, u => u.Fingers[FingerIndex] = new KeyValuePair<int, byte[]>(Flag, data));
        }

        public bool DelUserTmp(int dwMachineNumber, string EnrollNumber, int FingerIndex)
        {
            bool removed = false;
            if (!EditUser(EnrollNumber, u => removed = u.Fingers.Remove(FingerIndex)))
                return false;
            return removed ? Ok() : Fail(ERR_NOT_FOUND);
        }

        public bool GetUserFaceStr(int dwMachineNumber, string EnrollNumber, int FaceIndex, ref string Face, ref int Length)
        {
            if (!Online())
                return false;
            lock (m_Terminal)
            {
                Terminal.User u = m_Terminal.m_Users.FirstOrDefault(x => x.Pin == EnrollNumber);
                byte[] data;
                if (u == null || !u.Faces.TryGetValue(FaceIndex, out data))
                    return Fail(ERR_NOT_FOUND);
                Face = Convert.ToBase64String(data);
                Length = data.Length;
            }
            return Ok();
        }

        public bool SetUserFaceStr(int dwMachineNumber, string EnrollNumber, int FaceIndex, string Face)
        {
            byte[] data;
            try
            {
                data = Convert.FromBase64String(Face ?? "");
            }
            catch (FormatException)
            {
                return Fail(ERR_PARAMETER);
            }
            if (data.Length == 0)
                return Fail(ERR_PARAMETER);
            if (Online() && m_Terminal.m_Users.Sum(u => u.Faces.Count) >= Terminal.MaxFaces)
                return Fail(ERR_NO_SPACE);
            return EditUser(EnrollNumber, u => u.Faces[FaceIndex] = data);
        }

        public bool DelUserFace(int dwMachineNumber, string EnrollNumber, int FaceIndex)
        {
            bool removed = false;
            if (!EditUser(EnrollNumber, u => removed = u.Faces.Remove(FaceIndex)))
                return false;
            return removed ? Ok() : Fail(ERR_NOT_FOUND);
        }
        #endregion

        #region 清除数据
        /// <summary>
        /// DataFlag: DATA_ATTLOG, DATA_FINGERPRINT, DATA_USER (users with all their data) or DATA_FACE.
        /// </summary>
        public bool ClearData(int dwMachineNumber, int DataFlag)
        {
            if (!Online())
                return false;
            lock (m_Terminal)
            {
                switch (DataFlag)
                {
                    case DATA_ATTLOG: m_Terminal.m_Logs.Clear(); break;
                    case DATA_FINGERPRINT: m_Terminal.m_Users.ForEach(u => u.Fingers.Clear()); break;
                    case DATA_USER: m_Terminal.m_Users.Clear(); break;
                    case DATA_FACE: m_Terminal.m_Users.ForEach(u => u.Faces.Clear()); break;
                    default: return Fail(ERR_PARAMETER);
                }
            }
            return Ok();
        }

        /// <summary>
        /// Clears users, templates, attendance records, time zones, groups, unlock groups and holidays.
        /// </summary>
        public bool ClearKeeperData(int dwMachineNumber)
        {
            if (!Online())
                return false;
            lock (m_Terminal)
            {
                m_Terminal.m_Users.Clear();
                m_Terminal.m_Logs.Clear();
                m_Terminal.m_TimeZones.Clear();
                m_Terminal.m_Groups.Clear();
                m_Terminal.m_UnlockGroups.Clear();
                m_Terminal.m_Holidays.Clear();
            }
            return Ok();
        }
        #endregion

        #region 时间段、组、开锁组合、节假日
        /// <summary>
        /// TZ is 56 digits: HHmm start and HHmm end for each day from Sunday to Saturday.
        /// </summary>
        public bool SetTZInfo(int dwMachineNumber, int TZIndex, string TZ)
        {
            if (TZIndex <= 0 || TZ == null || TZ.Length != 56 || !TZ.All(char.IsDigit))
                return Fail(ERR_PARAMETER);
            if (!Online())
                return false;
            lock (m_Terminal)
            {
                m_Terminal.m_TimeZones[TZIndex] = TZ;
            }
            return Ok();
        }

        public bool SetGroupTZ(int dwMachineNumber, int GroupNo, int TZ1, int TZ2, int TZ3, int ValidHoliday, int VerifyStyle)
        {
            return SetTable(GroupNo, g => g.m_Groups, TZ1, TZ2, TZ3, ValidHoliday, VerifyStyle);
        }

        public bool SetUnlockGroup(int dwMachineNumber, int Index, int Group1, int Group2, int Group3, int Group4, int Group5)
        {
            return SetTable(Index, g => g.m_UnlockGroups, Group1, Group2, Group3, Group4, Group5);
        }

        public bool SetHoliday(int dwMachineNumber, int HolidayNo, int BeginMonth, int BeginDay, int EndMonth, int EndDay, int TimeZone)
        {
            if (BeginMonth < 1 || BeginMonth > 12 || EndMonth < 1 || EndMonth > 12 || BeginDay < 1 || BeginDay > 31 || EndDay < 1 || EndDay > 31)
                return Fail(ERR_PARAMETER);
            return SetTable(HolidayNo, g => g.m_Holidays, BeginMonth, BeginDay, EndMonth, EndDay, TimeZone);
        }

        private bool SetTable(int key, Func<Terminal, Dictionary<int, int[]>> table, params int[] values)
        {
            if (key <= 0)
                return Fail(ERR_PARAMETER);
            if (!Online())
                return false;
            lock (m_Terminal)
            {
                table(m_Terminal)[key] = values;
            }
            return Ok();
        }
        #endregion

        #region 实时事件、登记
        /// <summary>
        /// Any non-zero mask has the terminal keep every event for this session until ReadRTLog.
        /// </summary>
        public bool RegEvent(int dwMachineNumber, int EventMask)
        {
            if (!Online())
                return false;
            // Only zero versus non-zero matters here; the COM component reads the mask bit by bit
            // and passes on just the events whose bits are set.
            m_EventMask = EventMask;
            return Ok();
        }

        internal void Enqueue(Action<Keeper> raise)
        {
            if (m_EventMask == 0)
                return;
            lock (m_Pending)
            {
                m_Pending.Enqueue(raise);
            }
        }

        /// <summary>
        /// Fetches the events the terminal has kept for this session.
        /// </summary>
        public bool ReadRTLog(int dwMachineNumber)
        {
            if (!Online())
                return false;
            lock (m_Pending)
            {
                while (m_Pending.Count > 0)
                    m_RTLogs.Enqueue(m_Pending.Dequeue());
            }
            return Ok();
        }

        /// <summary>
        /// Raises the next fetched event; false when none is left.
        /// </summary>
        public bool GetRTLog(int dwMachineNumber)
        {
            if (m_RTLogs.Count == 0)
                return Fail(ERR_NOT_FOUND);
            m_RTLogs.Dequeue()(this);
            return Ok();
        }

        /// <summary>
        /// The next finger pressed on the terminal is stored as finger FingerIndex of the user (Flag 1 ordinary,
        /// 3 duress).
        /// </summary>
        public bool StartEnrollEx(string EnrollNumber, int FingerIndex, int Flag)
        {
            if (FingerIndex < 0 || FingerIndex > 9)
                return Fail(ERR_PARAMETER);
            return EditUser(EnrollNumber, u =>
            {
                m_Terminal.m_EnrollPin = u.Pin;
                m_Terminal.m_EnrollFinger = FingerIndex;
                m_Terminal.m_EnrollFlag = Flag;
            });
        }

        /// <summary>
        /// Back to verifying the fingers pressed (an enrolment in progress ends).
        /// </summary>
        public bool StartIdentify()
        {
            return CancelOperation();
        }

        public bool CancelOperation()
        {
            if (!Online())
                return false;
            lock (m_Terminal)
            {
                m_Terminal.m_EnrollPin = null;
            }
            return Ok();
        }
        #endregion

        private bool Online()
        {
            if (!m_Connected)
                return Fail(ERR_NO_CONNECTION);
            return true;
        }

        private bool Ok()
        {
            m_LastError = 0;
            return true;
        }

        private bool Fail(int error)
        {
            m_LastError = error;
            return false;
        }
    }
}
