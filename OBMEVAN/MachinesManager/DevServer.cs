/*
 * Wraps plcommpro.dll for one access-control device at a time. The Machines record set by
 * InitDevice or UpdateDevInfo supplies the connection string, Connect stores the native handle,
 * and every handle-based wrapper returns -999 until that handle exists. Door commands go through
 * ControlDevice with fixed operation codes. Parameter reads decode a zero-terminated reply buffer,
 * and table calls pass straight to the native functions. GetRTLogs pulls pending real-time events,
 * turns each line into an ObjRTLogInfo stamped with the device ID and IP, then raises RTEvent and,
 * for card swipes, SwippingCard.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.Data.IDAL.PullSDK;

namespace OBMEVAN.MachinesManager
{
    /// <summary>
    /// 门禁控制器(PullSDK)设备服务: 通过 plcommpro.dll 连接设备、控制门、读写设备数据表
    /// 返回值: 大于等于0成功, 小于0为设备错误码
    /// </summary>
    public class DevServer : IDeviceServer
    {
        #region plcommpro.dll
        /// <summary>
        /// The private externs share names with the public wrappers and are told apart by the
        /// leading IntPtr handle. SearchDevice and ModifyIPAddress are imported under other names
        /// through EntryPoint, because their wrappers have identical parameter lists. Buffers are
        /// passed by ref to their first byte, so callers pass ref buffer[0] of a byte array.
        /// </summary>
        [DllImport("plcommpro.dll")]
        private static extern IntPtr Connect(string Parameters);
        [DllImport("plcommpro.dll")]
        private static extern void Disconnect(IntPtr h);
        [DllImport("plcommpro.dll")]
        private static extern int PullLastError();
        [DllImport("plcommpro.dll")]
        private static extern int SetDeviceParam(IntPtr h, string itemvalues);
        [DllImport("plcommpro.dll")]
        private static extern int GetDeviceParam(IntPtr h, ref byte buffer, int buffersize, string itemvalues);
        [DllImport("plcommpro.dll")]
        private static extern int ControlDevice(IntPtr h, int operationid, int param1, int param2, int param3, int param4, string options);
        [DllImport("plcommpro.dll")]
        private static extern int SetDeviceData(IntPtr h, string tablename, string data, string options);
        [DllImport("plcommpro.dll")]
        private static extern int GetDeviceData(IntPtr h, ref byte buffer, int buffersize, string tablename, string filename, string filter, string options);
        [DllImport("plcommpro.dll")]
        private static extern int GetDeviceDataCount(IntPtr h, string tablename, string filter, string options);
        [DllImport("plcommpro.dll")]
        private static extern int DeleteDeviceData(IntPtr h, string tablename, string data, string options);
        [DllImport("plcommpro.dll")]
        private static extern int GetRTLog(IntPtr h, ref byte buffer, int buffersize);
        [DllImport("plcommpro.dll", EntryPoint = "SearchDevice")]
        private static extern int PullSearchDevice(string commtype, string address, ref byte buffer);
        [DllImport("plcommpro.dll", EntryPoint = "ModifyIPAddress")]
        private static extern int PullModifyIPAddress(string commtype, string address, string buffer);
        [DllImport("plcommpro.dll")]
        private static extern int SetDeviceFileData(IntPtr h, string filename, ref byte buffer, int buffersize, string options);
        [DllImport("plcommpro.dll")]
        private static extern int GetDeviceFileData(IntPtr h, ref byte buffer, ref int buffersize, string filename, string options);
        #endregion

        /// <summary>
        /// 未连接设备
        /// </summary>
        private int m_errorNo = -999;
        /// <summary>
        /// Native connection handle. IntPtr.Zero means not connected, and Disconnect sets it back
        /// to that value.
        /// </summary>
        private IntPtr m_handle = IntPtr.Zero;
        /// <summary>
        /// Device settings used to build the connection string and stamped onto real-time logs. It
        /// stays null until InitDevice or UpdateDevInfo receives a non-null value.
        /// </summary>
        private Machines m_devInfo = null;
        /// <summary>
        /// Column names passed to InitModel for each comma-separated real-time log row.
        /// </summary>
        private const string m_rtLogHead = "Date,Pin,CardNo,DoorID,EType,InOutStatus,VerifyType,DoorStatus,WarningStatus";

        #region 设备与连接
        public Machines DevInfo
        {
            get { return m_devInfo; }
        }

        public void UpdateDevInfo(Machines machine)
        {
            // A null machine is ignored. A new record replaces the old one without disconnecting,
            // so an open handle stays on the previous device until Disconnect and Connect are
            // called.
            if (null == machine)
                return;
            m_devInfo = machine;
        }

        /// <summary>
        /// 设置要连接的设备; 已连接的设备先断开
        /// </summary>
        public bool InitDevice(Machines dev)
        {
            if (null == dev)
                return false;
            // Disconnecting first keeps the handle from still pointing at the old device once
            // m_devInfo changes.
            Disconnect();
            m_devInfo = dev;
            return true;
        }

        public bool IsConnected
        {
            get { return m_handle != IntPtr.Zero; }
        }

        /// <summary>
        /// 连接设备: ConnectType 为0时以RS485连接串口 SerialPort 上的 MachineNumber, 否则以TCP连接 IP:Port
        /// </summary>
        public int Connect(int timeout = 3000)
        {
            if (null == m_devInfo)
                return m_errorNo;
            // When already connected, returns 0 without reconnecting, even if m_devInfo has
            // changed since.
            if (IsConnected)
                return 0;
            string parameters;
            // ConnectType 0 selects RS485 and any other value selects TCP. For example, SerialPort
            // 1, Baudrate 38400, MachineNumber 1 and the default timeout give
            // "protocol=RS485,port=COM1,baudrate=38400,deviceid=1,timeout=3000,passwd=...".
            if (m_devInfo.ConnectType == 0)
            {
                parameters = string.Format("protocol=RS485,port=COM{0},baudrate={1},deviceid={2},timeout={3},passwd={4}",
                    m_devInfo.SerialPort, m_devInfo.Baudrate, m_devInfo.MachineNumber, timeout, m_devInfo.CommPassword);
            }
            else
            {
                parameters = string.Format("protocol=TCP,ipaddress={0},port={1},timeout={2},passwd={3}",
                    m_devInfo.IP, m_devInfo.Port, timeout, m_devInfo.CommPassword);
            }
            m_handle = Connect(parameters);
            if (m_handle == IntPtr.Zero)
            {
                // A zero handle means the connect failed. The library's last error code is
                // returned and the handle stays zero.
                return PullLastError();
            }
            return 0;
        }

        public int Disconnect()
        {
            if (IsConnected)
            {
                Disconnect(m_handle);
                m_handle = IntPtr.Zero;
            }
            return 0;
        }

        public int RebootDevice()
        {
            // Operation 3 with all parameters zero; returns m_errorNo when not connected.
            return ControlDevice(3, 0, 0, 0, 0, "");
        }

        public string GetSDKVersion()
        {
            return "PullSDK";
        }
        #endregion

        #region 门控制
        /// <summary>
        /// 取消报警, DoorId 为0时取消全部
        /// </summary>
        public int CancelAlarm(int DoorId = 0)
        {
            return ControlDevice(2, DoorId, 0, 0, 0, "");
        }

        /// <summary>
        /// 开门 time 秒
        /// </summary>
        public int OpenDoor(DoorType doorType, int time)
        {
            // Operation 1 with second parameter 1, and the time goes in the third parameter. For
            // example, a door value of 1 and time 5 send (1, 1, 1, 5, 0).
            return ControlDevice(1, (int)doorType, 1, time, 0, "");
        }

        /// <summary>
        /// 按设备上该门的锁驱动时长开门
        /// </summary>
        public int OpenDoor(DoorType doorType)
        {
            // Queries the door's driver-time parameter. For example, door value 2 asks for
            // "Door2Drivertime", and a reply of "Door2Drivertime=5" leaves "5" once the name
            // prefix is removed.
            string name = string.Format("Door{0}Drivertime", (int)doorType);
            byte[] buffer = new byte[256];
            int ret = GetDeviceParam(ref buffer[0], buffer.Length, name);
            if (ret < 0)
                return ret;
            int time;
            // Decoding stops at the first zero byte. If the text does not parse, time stays 0, and
            // the call sends the same parameters as CloseDoor.
            int.TryParse(Encoding.Default.GetString(buffer, 0, Array.IndexOf(buffer, (byte)0)).Replace(name + "=", ""), out time);
            return OpenDoor(doorType, time);
        }

        public int CloseDoor(DoorType doorType)
        {
            return ControlDevice(1, (int)doorType, 1, 0, 0, "");
        }

        /// <summary>
        /// 常开(state 为 true)或取消常开
        /// </summary>
        public int NormalOpenDoor(DoorType doorType, bool state)
        {
            // true sends 255 in the time slot; false sends 0, which matches CloseDoor.
            return ControlDevice(1, (int)doorType, 1, state ? 255 : 0, 0, "");
        }

        public int CloseAuxiliary(int auxiliaryID)
        {
            // Uses second parameter 2 instead of the 1 used for doors, with a time of 0.
            return ControlDevice(1, auxiliaryID, 2, 0, 0, "");
        }
        #endregion

        #region 参数与文件
        /// <summary>
        /// 设置参数, itemValues 形如 "name=value,name=value"
        /// </summary>
        public int SetDeviceParam(string itemValues)
        {
            // Returns m_errorNo without touching the library when no handle is open; the other
            // handle-based wrappers below check the same way.
            if (!IsConnected)
                return m_errorNo;
            return SetDeviceParam(m_handle, itemValues);
        }

        /// <summary>
        /// 读取参数, itemValues 为逗号分隔的参数名, buffer 中返回 "name=value,name=value"
        /// </summary>
        public int GetDeviceParam(ref byte buffer, int bufferSize, string itemValues)
        {
            if (!IsConnected)
                return m_errorNo;
            return GetDeviceParam(m_handle, ref buffer, bufferSize, itemValues);
        }

        public int ControlDevice(int operationID, int param1, int param2, int param3, int param4, string options)
        {
            if (!IsConnected)
                return m_errorNo;
            return ControlDevice(m_handle, operationID, param1, param2, param3, param4, options);
        }

        public int SetDeviceFileData(string fileName, ref byte buffer, int bufferSize, string options)
        {
            if (!IsConnected)
                return m_errorNo;
            return SetDeviceFileData(m_handle, fileName, ref buffer, bufferSize, options);
        }

        public int GetDeviceFileData(ref byte buffer, ref int bufferSize, string fileName, string options)
        {
            if (!IsConnected)
                return m_errorNo;
            return GetDeviceFileData(m_handle, ref buffer, ref bufferSize, fileName, options);
        }

        /// <summary>
        /// 读取参数值, 按 OptionNames 的顺序以逗号连接
        /// </summary>
        public int GetOptionValue(string OptionNames, out string OptionValues)
        {
            OptionValues = "";
            byte[] buffer = new byte[64 * 1024];
            int ret = GetDeviceParam(ref buffer[0], buffer.Length, OptionNames);
            if (ret < 0)
                return ret;
            // Each "name=value" item keeps the text after its first '='. For example, a reply of
            // "A=1,B=2" yields "1,2", and an item without '=' is kept whole.
            string[] items = Encoding.Default.GetString(buffer, 0, Array.IndexOf(buffer, (byte)0)).Split(',');
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < items.Length; i++)
            {
                sb.Append((i > 0 ? "," : "") + items[i].Substring(items[i].IndexOf('=') + 1));
            }
            OptionValues = sb.ToString();
            return ret;
        }
        #endregion

        #region 数据表
        public int SetDeviceData(string tableName, string data, string options)
        {
            if (!IsConnected)
                return m_errorNo;
            return SetDeviceData(m_handle, tableName, data, options);
        }

        public int GetDeviceData(ref byte buffer, int bufferSize, string tableName, string fileName, string filter, string options)
        {
            if (!IsConnected)
                return m_errorNo;
            return GetDeviceData(m_handle, ref buffer, bufferSize, tableName, fileName, filter, options);
        }

        public int GetDeviceDataCount(string tableName, string filter, string options)
        {
            if (!IsConnected)
                return m_errorNo;
            return GetDeviceDataCount(m_handle, tableName, filter, options);
        }

        public int DeleteDeviceData(string tableName, string filter, string options)
        {
            if (!IsConnected)
                return m_errorNo;
            return DeleteDeviceData(m_handle, tableName, filter, options);
        }
        #endregion

        #region 搜索与实时事件
        /// <summary>
        /// 读取设备上的实时事件, 每行一条
        /// </summary>
        public int GetRTLog(ref byte buffer, int bufferSize)
        {
            if (!IsConnected)
                return m_errorNo;
            return GetRTLog(m_handle, ref buffer, bufferSize);
        }

        public int SearchDevice(string commType, string address, ref byte buffer)
        {
            // Needs no handle, so the library is called even while disconnected; ModifyIPAddress
            // below behaves the same.
            return PullSearchDevice(commType, address, ref buffer);
        }

        /// <summary>
        /// 搜索设备, 每台设备一行 "MAC=..,IP=..,NetMask=..,GATEIPAddress=..,SN=..,Device=..,Ver=.."
        /// </summary>
        public List<ObjMachine> SearchDeviceEx(string commType, string address)
        {
            // A 64 KB buffer is used. A negative result gives null, while a reply with no rows
            // gives an empty list.
            byte[] buffer = new byte[64 * 1024];
            int ret = SearchDevice(commType, address, ref buffer[0]);
            if (ret < 0)
                return null;
            List<ObjMachine> list = new List<ObjMachine>();
            string[] rows = Encoding.Default.GetString(buffer, 0, Array.IndexOf(buffer, (byte)0)).Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            foreach (string row in rows)
            {
                ObjMachine machine = new ObjMachine();
                foreach (string item in row.Split(','))
                {
                    // Items without '=' are skipped. The value is everything after the first '=',
                    // and keys match case-insensitively.
                    int pos = item.IndexOf('=');
                    if (pos < 0)
                        continue;
                    string value = item.Substring(pos + 1);
                    switch (item.Substring(0, pos).ToUpper())
                    {
                        case "MAC": machine.MAC = value; break;
                        case "IP": machine.IP = value; break;
                        case "NETMASK": machine.NetMask = value; break;
                        case "GATEIPADDRESS": machine.GATEIPAddress = value; break;
                        case "SN": machine.SN = value; break;
                        case "DEVICE": machine.Device = value; break;
                        // Unrecognised keys are ignored, and each row still adds a machine even if
                        // none of its keys matched.
                        case "VER": machine.Ver = value; break;
                    }
                }
                list.Add(machine);
            }
            return list;
        }

        public int ModifyIPAddress(string commType, string address, string buffer)
        {
            return PullModifyIPAddress(commType, address, buffer);
        }

        public event DeviceRTEventHandler RTEvent;

        public event DeviceRTEventHandler SwippingCard;

        public bool IsMonitoringSwippingCard()
        {
            return (null != SwippingCard);
        }

        /// <summary>
        /// 有 RTEvent 订阅者时为监控状态
        /// </summary>
        public bool IsMonitoring
        {
            get { return (null != RTEvent); }
        }

        /// <summary>
        /// 取出设备上的实时事件, 并逐条引发 RTEvent(刷卡事件同时引发 SwippingCard)
        /// </summary>
        public List<ObjRTLogInfo> GetRTLogs(ref int errorNo)
        {
            // A 1 MB buffer is used. A negative result is left in errorNo and null is returned.
            byte[] buffer = new byte[1024 * 1024];
            errorNo = GetRTLog(ref buffer[0], buffer.Length);
            if (errorNo < 0)
                return null;
            List<ObjRTLogInfo> list = new List<ObjRTLogInfo>();
            byte[] data = Utils.DataConvert.GetDataBuffer(buffer, false, "\r\n");
            // Splitting on the CR and LF characters with RemoveEmptyEntries yields one string per
            // event line.
            string[] rows = Encoding.Default.GetString(data).Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            foreach (string row in rows)
            {
                ObjRTLogInfo log = new ObjRTLogInfo();
                Utils.DataConvert.InitModel(log, m_rtLogHead, row);
                // Without device info, DevID becomes 0 and IP an empty string.
                log.DevID = null == m_devInfo ? 0 : m_devInfo.ID;
                log.IP = null == m_devInfo ? "" : m_devInfo.IP;
                list.Add(log);
            }
            // Events are raised only after every row is parsed, in row order, with m_devInfo as
            // sender, which may be null.
            foreach (ObjRTLogInfo log in list)
            {
                if (null != RTEvent)
                    RTEvent(m_devInfo, log);
                // SwippingCard fires only for EType CARD_SWIPE, after RTEvent for the same log.
                if (log.EType == EventType.CARD_SWIPE && null != SwippingCard)
                    SwippingCard(m_devInfo, log);
            }
            return list;
        }
        #endregion
    }
}
