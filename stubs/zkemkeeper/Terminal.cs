// Stand-in for the standalone terminal itself (the card/fingerprint/face device that the terminal SDK's COM
// component talks to over TCP/IP or a serial line), which can't be had here: one terminal in memory per address,
// with its options, device-info values, users, fingerprint and face templates, time zones, groups, unlock groups,
// holidays, attendance log and door. Swipes, finger presses, door and alarm events are simulated by calling the
// public methods below; they reach every SDK session that registered for events (see Keeper).
using System;
using System.Collections.Generic;
using System.Linq;

namespace OBMEVAN.Devices.zkemkeeper
{
    /// <summary>
    /// A standalone terminal in memory. The first connection to an address switches a terminal with factory
    /// settings on there; it then keeps its data for the life of the process.
    /// </summary>
    public class Terminal
    {
        #region 用户记录
        /// <summary>
        /// A user as the terminal stores it.
        /// </summary>
        public class User
        {
            public string Pin;
            public string Name = "";
            public string Password = "";
            public string Card = "";
            public int Privilege;
            public bool Enabled = true;
            public int Group = 1;
            public int VerifyMode = -1;
            public string StartDate = "";
            public string EndDate = "";
            /// <summary>
            /// The user's own three time zones; all 0 means the group's time zones apply.
            /// </summary>
            public int[] TimeZones = new int[3];
            public byte[] Photo;
            /// <summary>
            /// finger index → (flag, template)
            /// </summary>
            public Dictionary<int, KeyValuePair<int, byte[]>> Fingers = new Dictionary<int, KeyValuePair<int, byte[]>>();
            /// <summary>
            /// face index → template
            /// </summary>
            public Dictionary<int, byte[]> Faces = new Dictionary<int, byte[]>();
        }

        /// <summary>
        /// An attendance record.
        /// </summary>
        public class AttLog
        {
            public string Pin;
            public int VerifyMode;
            public int State;
            public DateTime Time;
            public int WorkCode;
        }
        #endregion

        private static readonly Dictionary<string, Terminal> s_Terminals = new Dictionary<string, Terminal>();

        /// <summary>
        /// The terminal at an address ("ip:port", or "COMn#machine" for a serial line), switched on with factory
        /// settings if none is there yet.
        /// </summary>
        public static Terminal At(string address)
        {
            lock (s_Terminals)
            {
                Terminal t;
                if (!s_Terminals.TryGetValue(address, out t))
                {
                    t = new Terminal(address);
                    s_Terminals.Add(address, t);
                }
                return t;
            }
        }

        public static Terminal At(string ip, int port)
        {
            return At(ip + ":" + port);
        }

        // Capacities of this model.
        internal const int MaxUsers = 3000;
        internal const int MaxFingers = 3000;
        internal const int MaxLogs = 100000;
        internal const int MaxFaces = 400;

        private string m_Address;
        internal readonly Dictionary<string, string> m_Options = new Dictionary<string, string>();
        internal readonly Dictionary<int, int> m_Info = new Dictionary<int, int>();
        internal readonly List<User> m_Users = new List<User>();
        internal readonly List<AttLog> m_Logs = new List<AttLog>();
        internal readonly Dictionary<int, string> m_TimeZones = new Dictionary<int, string>();
        internal readonly Dictionary<int, int[]> m_Groups = new Dictionary<int, int[]>();
        internal readonly Dictionary<int, int[]> m_UnlockGroups = new Dictionary<int, int[]>();
        internal readonly Dictionary<int, int[]> m_Holidays = new Dictionary<int, int[]>();
        internal readonly Dictionary<string, byte[]> m_Files = new Dictionary<string, byte[]>();
        internal readonly List<Keeper> m_Sessions = new List<Keeper>();
        internal TimeSpan m_ClockOffset = TimeSpan.Zero;
        internal DateTime m_UnlockedUntil = DateTime.MinValue;
        internal bool m_SensorOpen;
        internal int m_CommKey;
        internal bool m_PoweredOn = true;
        // Enrolment in progress (null pin: none, the terminal verifies).
        internal string m_EnrollPin;
        internal int m_EnrollFinger;
        internal int m_EnrollFlag;

        private Terminal(string address)
        {
            m_Address = address;
            string ip = address.Contains(":") ? address.Substring(0, address.IndexOf(':')) : "192.168.1.201";

            // Factory settings.
            m_Options["~Platform"] = "STANDIN";
            m_Options["~DeviceName"] = "Standalone terminal";
            m_Options["~ZKFPVersion"] = "10";
            m_Options["~PIN2Width"] = "9";
            m_Options["~LockFunOn"] = "1";
            m_Options["~IsTFT"] = "0";
            m_Options["~CardFun"] = "2";
            m_Options["~SerialNumber"] = "STD" + ((uint)address.GetHashCode()).ToString("D10");
            m_Options["~FirmVer"] = "Ver 1.0 (stand-in)";
            m_Options["IPAddress"] = ip;
            m_Options["NetMask"] = "255.255.255.0";
            m_Options["GATEIPAddress"] = "0.0.0.0";
            m_Options["FaceFunOn"] = "0";
            m_Options["~RFCardOn"] = "1";
            m_Options["DSM"] = "0";
            m_Options["ODD"] = "10";
            m_Options["MasterState"] = "0";
            m_Options["DoorSensorTimeout"] = "30";
            m_Options["ERRTimes"] = "3";
            m_Options["SRBOn"] = "0";
            m_Options["WiegandFmt"] = "26";
            m_Options["WiegandID"] = "0";
            m_Options["ExtWiegandInFmt"] = "26";
            m_Options["ExtWGInBitsCount"] = "26";
            m_Options["ExtWGInPulseWidth"] = "100";
            m_Options["ExtWGInPulseInterval"] = "1000";
            m_Options["WiegandInType"] = "0";

            m_Info[1] = 1;      // machine number
            m_Info[2] = 0;      // idle type
            m_Info[3] = 0;      // idle time
            m_Info[4] = 5;      // lock drive time (seconds)
            m_Info[5] = 1;      // voice prompt
            m_Info[6] = 0;      // date format
            m_Info[7] = 15;     // 1:1 threshold
            m_Info[8] = 45;     // 1:N threshold
            m_Info[9] = 0;      // only 1:1
            m_Info[10] = 0;     // only check card
            m_Info[11] = 0;     // Mifare card must be registered
            m_Info[12] = 7;     // RS232 baud index (115200)
            m_Info[13] = 1;     // network
            m_Info[14] = 1;     // RS232
            m_Info[15] = 0;     // RS485
            m_Info[16] = 0;     // duress alarm id
            m_Info[17] = 0;     // area code
            m_Info[18] = 1000;  // Wiegand pulse interval
            m_Info[19] = 100;   // Wiegand pulse width
        }

        #region 供调用方查看的状态
        /// <summary>
        /// The terminal's clock.
        /// </summary>
        public DateTime Now
        {
            get { return DateTime.Now + m_ClockOffset; }
        }

        /// <summary>
        /// 1 while the door is unlocked or its sensor reports it open, else 0.
        /// </summary>
        public int DoorState
        {
            get { lock (this) { return (m_SensorOpen || DateTime.Now < m_UnlockedUntil) ? 1 : 0; } }
        }

        public string GetOption(string name)
        {
            lock (this)
            {
                string v;
                return m_Options.TryGetValue(name, out v) ? v : null;
            }
        }

        public User FindUser(string pin)
        {
            lock (this) { return m_Users.FirstOrDefault(u => u.Pin == pin); }
        }

        /// <summary>
        /// time zone number → 56 digits (HHmmHHmm from Sunday to Saturday)
        /// </summary>
        public IDictionary<int, string> TimeZones
        {
            get { return m_TimeZones; }
        }

        /// <summary>
        /// group number → { time zone 1, 2, 3, valid on holidays, verify mode }
        /// </summary>
        public IDictionary<int, int[]> Groups
        {
            get { return m_Groups; }
        }

        /// <summary>
        /// combination index → { group 1 … group 5 }
        /// </summary>
        public IDictionary<int, int[]> UnlockGroups
        {
            get { return m_UnlockGroups; }
        }

        /// <summary>
        /// holiday number → { start month, start day, end month, end day, time zone }
        /// </summary>
        public IDictionary<int, int[]> Holidays
        {
            get { return m_Holidays; }
        }

        /// <summary>
        /// Files sent to the terminal, by name.
        /// </summary>
        public IDictionary<string, byte[]> Files
        {
            get { return m_Files; }
        }
        #endregion

        #region 模拟终端上的操作
        /// <summary>
        /// A card is held to the reader: the card number goes out, then a registered card's user passes
        /// (attendance record, verification, the lock opens for the lock drive time) and an unknown card fails
        /// verification.
        /// </summary>
        public void SwipeCard(uint cardNo)
        {
            lock (this)
            {
                Post(k => k.RaiseHIDNum((int)cardNo));
                User u = m_Users.FirstOrDefault(x => x.Card == cardNo.ToString());
                if (u == null)
                    Post(k => k.RaiseVerify(-1));
                else
                    Pass(u, 2);
            }
        }

        /// <summary>
        /// A finger is pressed on the sensor. During an enrolment the template is stored for the user and finger
        /// being enrolled; otherwise the user whose stored template matches passes, and an unknown finger fails.
        /// Returns false when an enrolment could not store the template.
        /// </summary>
        public bool PressFinger(byte[] template, int quality = 100)
        {
            lock (this)
            {
                if (m_EnrollPin != null)
                {
                    string pin = m_EnrollPin;
                    int finger = m_EnrollFinger;
                    User u = m_Users.FirstOrDefault(x => x.Pin == pin);
                    m_EnrollPin = null;
                    Post(k => k.RaiseFingerFeature(quality));
                    if (u == null)
                    {
                        Post(k => k.RaiseEnrollFinger(pin, finger, 1, -1));
                        return false;
                    }
                    u.Fingers[finger] = new KeyValuePair<int, byte[]>(m_EnrollFlag, (byte[])template.Clone());
                    Post(k => k.RaiseEnrollFinger(pin, finger, 0, template.Length));
                    return true;
                }

                User found = m_Users.FirstOrDefault(x => x.Fingers.Values.Any(f => f.Value.SequenceEqual(template)));
                if (found == null)
                    Post(k => k.RaiseVerify(-1));
                else
                    Pass(found, 1);
                return true;
            }
        }

        /// <summary>
        /// The door sensor reports an event: 5 door opened; any other code (1, 4, 53 …) a closing.
        /// </summary>
        public void DoorEvent(int eventCode)
        {
            lock (this)
            {
                m_SensorOpen = (eventCode == 5);
                Post(k => k.RaiseDoor(eventCode));
            }
        }

        /// <summary>
        /// The terminal raises an alarm (tamper, duress …) for a user (0: none).
        /// </summary>
        public void Alarm(int alarmType, int pin)
        {
            lock (this)
            {
                Post(k => k.RaiseAlarm(alarmType, pin, 0));
            }
        }

        private void Pass(User u, int verifyMode)
        {
            DateTime now = Now;
            AttLog log = new AttLog() { Pin = u.Pin, VerifyMode = verifyMode, State = 0, Time = now, WorkCode = 0 };
            if (m_Logs.Count < MaxLogs)
                m_Logs.Add(log);
            m_UnlockedUntil = DateTime.Now.AddSeconds(m_Info[4]);
            Post(k => k.RaiseAttTransaction(log.Pin, 0, log.State, log.VerifyMode, now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, 0));
            int id;
            int.TryParse(u.Pin, out id);
            Post(k => k.RaiseVerify(id));
        }
        #endregion

        #region 供 SDK 会话使用
        /// <summary>
        /// Queues an event for every connected session that registered for events.
        /// </summary>
        internal void Post(Action<Keeper> raise)
        {
            foreach (Keeper k in m_Sessions)
                k.Enqueue(raise);
        }

        internal void Attach(Keeper k)
        {
            if (!m_Sessions.Contains(k))
                m_Sessions.Add(k);
        }

        internal void Detach(Keeper k)
        {
            m_Sessions.Remove(k);
        }

        /// <summary>
        /// A restart or power-off drops every connection.
        /// </summary>
        internal void DropSessions()
        {
            foreach (Keeper k in m_Sessions.ToList())
                k.Dropped();
            m_Sessions.Clear();
            m_EnrollPin = null;
        }

        /// <summary>
        /// A new IP address moves a network terminal to "ip:port" with the same port.
        /// </summary>
        internal void MoveTo(string ip)
        {
            m_Options["IPAddress"] = ip;
            if (!m_Address.Contains(":"))
                return;
            string address = ip + m_Address.Substring(m_Address.IndexOf(':'));
            lock (s_Terminals)
            {
                s_Terminals.Remove(m_Address);
                s_Terminals[address] = this;
            }
            m_Address = address;
        }
        #endregion
    }
}
