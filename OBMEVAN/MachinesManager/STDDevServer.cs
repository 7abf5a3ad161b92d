/*
 * Adapts one standalone terminal to IDeviceServer by sending every device call through a single
 * STDDevComm object that InitDevice creates, so InitDevice and then Connect must come before the
 * rest. Configuration methods read or write device options and info codes one at a time. They
 * translate between database models such as Machines, AccDoor, UserInfo, Template, FaceTemp and
 * AccTimeseg and the device objects. Time segments become 56-character weekly strings, and faces
 * of one Pin are merged before upload. STD_StartMonitor registers for device events; the
 * comm-object handlers then build ObjRTLogInfo records and raise them through the private
 * OnRTEvent to RTEvent under a lock on the instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Windows.Forms;
using OBMEVAN.Utils;
using OBMEVAN.ConfigManager;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.Data.Model.StdSDK;
using OBMEVAN.Data.IDAL.PullSDK;

namespace OBMEVAN.MachinesManager
{
    /// <summary>
    /// Implements IDeviceServer for standalone terminals. Most generic methods return -13 (protocol
    /// not supported), and the real work is in the STD_ methods. Each of those returns
    /// ErrNotInitialized (-999) until InitDevice has run, and otherwise returns the device's
    /// result, where a negative value means failure.
    /// </summary>
    public class STDDevServer : IDeviceServer
    {

        #region Init and release methed
        /// <summary>
        /// DevInfo is the comm object's Device, so it is null before InitDevice and reflects any
        /// Machines passed later to UpdateDevInfo. The event handlers stamp records with DevInfo.ID
        /// and pass DevInfo as the sender, and STD_OpenDoor reads its platform.
        /// </summary>
        public Machines DevInfo
        {
            get
            {
                if (null == STD_Comm)
                    return null;

                return STD_Comm.Device;
            }
        }

        /// <summary>
        /// Requires a prior InitDevice. A null machine is ignored.
        /// </summary>
        public void UpdateDevInfo(Machines machine)
        {
            if (null == machine)
                return;

            // DevInfo, the TFT checks in STD_SetDeviceParam and STD_SetDoorParam, and the
            // fingerprint version used by the template conversions all read STD_Comm.Device.
            // Replacing it therefore changes their behaviour at once.
            STD_Comm.Device = machine;
        }

        /// <summary>
        /// Returns false only for a null device. Otherwise it returns true without contacting the
        /// terminal, so a later Connect is still needed. The monitoring flag and OnRTEvent are not
        /// touched here.
        /// </summary>
        public bool InitDevice(Machines dev)
        {
            if (null == dev)
                return false;

            // The old comm object is disconnected and its handlers removed before it is replaced.
            // Without this, it could still raise events into this server.
            if (null != STD_Comm)
            {
                STD_Comm.Disconnect();
                // Removing with a freshly built delegate works because delegates compare equal
                // when they name the same method on the same target. Each handler attached below
                // is therefore found and detached.
                STD_Comm.OnHIDNum -= new STDDevComm.HIDNumEventHandler(STD_Comm_OnHIDNum);

                STD_Comm.OnAlarm -= new STDDevComm.AlarmEventHandler(STD_Comm_OnAlarm);
                STD_Comm.OnAttTransaction -= new STDDevComm.AttTransactionEventHandler(STD_Comm_OnAttTransaction);
                STD_Comm.OnDoor -= new STDDevComm.DoorEventHandler(STD_Comm_OnDoor);
                STD_Comm.OnVerify -= new STDDevComm.VerifyEventHandler(STD_Comm_OnVerify);
                STD_Comm.OnConnected -= new STDDevComm.ConnectedEventHandler(STD_Comm_OnConnected);
                STD_Comm.OnDisconnected -= new STDDevComm.DisconnectedEventHandler(STD_Comm_OnDisconnected);
            }
            // A new comm object is built for every call, even when the same device is passed
            // again.
            STD_Comm = new STDDevComm(dev);
            // Handlers are attached only after the new object is stored in STD_Comm, so any event
            // they handle reads DevInfo and Device.IP from the new object.
            STD_Comm.OnHIDNum += new STDDevComm.HIDNumEventHandler(STD_Comm_OnHIDNum);

            STD_Comm.OnAlarm += new STDDevComm.AlarmEventHandler(STD_Comm_OnAlarm);
            STD_Comm.OnAttTransaction += new STDDevComm.AttTransactionEventHandler(STD_Comm_OnAttTransaction);
            STD_Comm.OnDoor += new STDDevComm.DoorEventHandler(STD_Comm_OnDoor);
            STD_Comm.OnVerify += new STDDevComm.VerifyEventHandler(STD_Comm_OnVerify);
            STD_Comm.OnConnected += new STDDevComm.ConnectedEventHandler(STD_Comm_OnConnected);
            STD_Comm.OnDisconnected += new STDDevComm.DisconnectedEventHandler(STD_Comm_OnDisconnected);

            return true;
        }
        #endregion

        #region Device connect, disconnect and control

        /// <summary>
        /// False before InitDevice; afterwards it reports the comm object's own IsConnected value.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                if (null == STD_Comm)
                    return false;

                return STD_Comm.IsConnected;
            }
        }

        /// <summary>
        /// The timeout argument is not passed on; the comm object uses its own.
        /// </summary>
        public int Connect(int timeout = 3000)
        {
            if (null == STD_Comm)
                return ErrNotInitialized;

            // The comm object's result is passed back unchanged, so a failed connection shows as
            // its negative code, and -999 means InitDevice never ran.
            return STD_Comm.Connect();
        }

        /// <summary>
        /// Disconnect always reports 0 once the comm object exists, because the result of the comm
        /// object's Disconnect is not passed on.
        /// </summary>
        public int Disconnect()
        {
            if (null == STD_Comm)
                return ErrNotInitialized;

            STD_Comm.Disconnect();

            return 0;
        }

        public int RebootDevice()
        {
            if (null == STD_Comm)
                return ErrNotInitialized;

            // The reboot request goes through the current comm object and its result is returned
            // as is.
            return STD_Comm.RebootDevice();
        }

        /// <summary>
        /// Nothing is cancelled on this terminal, so any DoorId reports success with 0 and no
        /// device call. The unsupported calls further down return -13 instead.
        /// </summary>
        public int CancelAlarm(int DoorId = 0)
        {
            return 0;
        }

        /// <summary>
        /// The DoorType value is cast to int and passed as the door id, with time as the hold
        /// duration in seconds. STD_OpenDoor sends only the duration, since the terminal is
        /// modelled with one door.
        /// </summary>
        public int OpenDoor(DoorType doorType, int time)
        {
            return STD_OpenDoor((int)doorType, time);
        }

        /// <summary>
        /// Returns -999 before InitDevice, otherwise the comm object's Unlock result. On some
        /// platforms the seconds are rescaled, as described below, before they are sent.
        /// </summary>
        public int STD_OpenDoor(int DoorId, int DelaySeconds)
        {
            int ret = 0;
            int baseticket = 0;
            int nDealySeconds = DelaySeconds;

            // This check has to come before the platform test, because that test reads
            // DevInfo.platform and DevInfo is null when the comm object is missing.
            if (null == STD_Comm)
                return ErrNotInitialized;

            //If version is ZEM500 or ZEM560, divide the DelaySeconds by 4
            if (null != DevInfo.platform && DevInfo.platform.Length > 5 && (DevInfo.platform.ToUpper().Contains("ZEM500") || DevInfo.platform.ToUpper().Contains("ZEM560")))
            {
                // On platforms whose name contains ZEM500 or ZEM560 the seconds are scaled by 100
                // and then divided by 4 before unlocking. For example, 5 s becomes 125 and 3 s
                // becomes 75, because the integer division truncates. Every other platform gets
                // the seconds unchanged. The Length > 5 test means names of five characters or
                // fewer never take this path.
                nDealySeconds = DelaySeconds * 100 / 4;
            }
            ret = baseticket;
            // Unlock receives the scaled or unscaled value, and its result is returned whether it
            // is a success code or a negative failure code.
            ret = STD_Comm.Unlock(nDealySeconds);
            if (ret < baseticket)
                return ret;

            return ret;
        }

        /// <summary>
        /// The overload without a duration reports -13 and opens nothing; callers that need to
        /// unlock must use OpenDoor(doorType, time).
        /// </summary>
        public int OpenDoor(DoorType doorType)
        {
            return -13;//protocol not supported.
        }
        /// <summary>
        /// Like the other generic IDeviceServer calls in this region, this returns -13 without
        /// touching the device. Parameters on this terminal go through STD_GetDeviceParam,
        /// STD_SetDeviceParam and the option methods instead.
        /// </summary>
        public int SetDeviceParam(string itemValues)
        {
            return -13;//protocol not supported.
        }

        public int GetDeviceParam(ref byte buffer, int bufferSize, string itemValues)
        {
            return -13;//protocol not supported.
        }

        public int ControlDevice(int operationID, int param1, int param2, int param3, int param4, string options)
        {
            return -13;//protocol not supported.
        }

        public int CloseDoor(DoorType doorType)
        {
            return -13;//protocol not supported.
        }


        public int NormalOpenDoor(DoorType doorType, bool state)
        {
            return -13;//protocol not supported.
        }

        /// <summary>
        /// Table-style data access is not offered for this terminal. Users, templates, faces, time
        /// zones and groups each have their own STD_ method further down.
        /// </summary>
        public int SetDeviceData(string tableName, string data, string options)
        {
            return -13;//protocol not supported.
        }

        public int GetDeviceData(ref byte buffer, int bufferSize, string tableName, string fileName, string filter, string options)
        {
            return -13;//protocol not supported.
        }

        public int GetDeviceDataCount(string tableName, string filter, string options)
        {
            return -13;//protocol not supported.
        }

        public int DeleteDeviceData(string tableName, string filter, string options)
        {
            return -13;//protocol not supported.
        }

        /// <summary>
        /// Real-time logs do not come through this call. They arrive as events once
        /// STD_StartMonitor has registered, or are triggered with GetRTLogs and STD_RaiseEvent.
        /// </summary>
        public int GetRTLog(ref byte buffer, int bufferSize)
        {
            return -13;//protocol not supported.
        }

        public int SearchDevice(string commType, string address, ref byte buffer)
        {
            return -13;//protocol not supported.
        }

        /// <summary>
        /// Returns null rather than an empty list, so callers must check for null before iterating.
        /// </summary>
        public List<ObjMachine> SearchDeviceEx(string commType, string address)
        {
            return null;//protocol not supported.
        }

        public int ModifyIPAddress(string commType, string address, string buffer)
        {
            return -13;//protocol not supported.
        }

        /// <summary>
        /// File transfer through this interface is not offered; STD_SendFile and STD_UpdateFirmware
        /// are the file calls for this terminal.
        /// </summary>
        public int SetDeviceFileData(string fileName, ref byte buffer, int bufferSize, string options)
        {
            return -13;//protocol not supported.
        }

        public int GetDeviceFileData(ref byte buffer, ref int bufferSize, string fileName, string options)
        {
            return -13;//protocol not supported.
        }

        public int CloseAuxiliary(int auxiliaryID)
        {
            return -13;//protocol not supported.
        }

        #endregion
        #region base fun
        /// <summary>
        /// OptionNames is a comma-separated list, and empty entries are dropped. Values come back
        /// comma-joined in the same order. The first failing option aborts and returns its code,
        /// with OptionValues left empty.
        /// </summary>
        public int GetOptionValue(string OptionNames, out string OptionValues)
        {
            int ret = 0;

            OptionValues = "";

            string aValue = null;
            // Empty entries are removed, so "A,,B" asks for A and B only, and a string of commas
            // alone yields no names. OptionNames must not be null, because Split runs on it before
            // the comm-object check.
            string[] aNameArray = OptionNames.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            StringBuilder sb = new StringBuilder();

            if (null == STD_Comm)
                return ErrNotInitialized;

            foreach (string aOptionName in aNameArray)
            {
                // Each name gets its own GetSysOption call in input order. For example, "A,B" with
                // device values 1 and 2 builds "1,2,", which becomes "1,2" once the trailing comma
                // is removed.
                ret = STD_Comm.GetSysOption(aOptionName, out aValue);
                if (ret < 0)
                    return ret;

                sb.AppendFormat("{0},", aValue);
            }

            // This drops the trailing comma. At least one option name is needed, because with none
            // the Remove call starts at -1 and throws.
            sb.Remove(sb.Length - 1, 1);
            OptionValues = sb.ToString();

            // On success ret holds the last option's non-negative result rather than a fixed 0.
            return ret;
        }

        /// <summary>
        /// Passes the name and value through unchanged and returns the device's code, negative or
        /// not. Nothing is logged here, unlike the write steps in STD_SetDeviceParam.
        /// </summary>
        public int STD_SetSysOption(string optName, string optValue)
        {
            int ret = 0;

            if (null == STD_Comm)
                return ErrNotInitialized;

            ret = STD_Comm.SetSysOption(optName, optValue);
            if (ret < 0)
                return ret;

            return ret;
        }

        public int STD_GetSysOption(string optName, out string optValue)
        {
            int ret = 0;
            // optValue is cleared first so it is defined on the not-initialized path. After the
            // device call it holds whatever GetSysOption produced, even when that call failed.
            optValue = "";
            if (null == STD_Comm)
                return ErrNotInitialized;

            ret = STD_Comm.GetSysOption(optName, out optValue);
            if (ret < 0)
                return ret;

            return ret;
        }

        #endregion

        #region Device setting

        /// <summary>
        /// Each value is read independently, and a failed read leaves that field at its default.
        /// Results are copied into Model at the end.
        /// </summary>
        public int STD_GetDeviceParam(Machines Model)
        {
            int ret = 0;
            int nTemp;
            bool bTemp;
            string strTemp;
            // Values gather in a temporary ObjDeviceParam and reach Model only in the transform
            // block, so a missing comm object returns -999 and leaves Model untouched.
            ObjDeviceParam objDevParam = new ObjDeviceParam();

            if (null == STD_Comm)
                return ErrNotInitialized;
            ret = 0;

            // These two are taken from the comm object and its Device rather than read with a
            // status or option call, so no result code guards them.
            objDevParam.PinWidth = STD_Comm.PinWidth;
            objDevParam.UserExtFmt = STD_Comm.Device.UserExtFmt;

            // The TFT flag is read early because it later chooses between the FreeTime option and
            // the idle device info codes.
            ret = STD_Comm.IsTFTMachine(out bTemp);
            if (ret >= 0)
                objDevParam.IsTFTMachine = bTemp;

            ret = STD_Comm.GetSysOption("~Platform", out strTemp);
            if (ret >= 0)
                objDevParam.Platform = strTemp;

            ret = STD_Comm.GetSysOption("~DeviceName", out strTemp);
            if (ret >= 0)
                objDevParam.DeviceName = strTemp;

            // Capacity and count figures come from GetDeviceStatus. Each is stored only when its
            // own call succeeds, so one failing counter does not hide the others.
            ret = STD_Comm.GetDeviceStatus(MachineDataStatusCode.MAX_FP, out nTemp);
            if (ret >= 0)
                objDevParam.MaxUserFingerCount = nTemp;

            ret = STD_Comm.GetDeviceStatus(MachineDataStatusCode.FP, out nTemp);
            if (ret >= 0)
                objDevParam.TemplateCount = nTemp;

            ret = STD_Comm.GetDeviceStatus(MachineDataStatusCode.FACE, out nTemp);
            if (ret >= 0)
                objDevParam.FaceCount = nTemp;

            ret = STD_Comm.GetDeviceStatus(MachineDataStatusCode.MAX_USER, out nTemp);
            if (ret >= 0)
                objDevParam.MaxUserCount = nTemp;

            ret = STD_Comm.GetDeviceStatus(MachineDataStatusCode.RegistedUserCount, out nTemp);
            if (ret >= 0)
                objDevParam.UserCount = nTemp;

            ret = STD_Comm.GetFirmwareVersion(out strTemp);
            if (ret >= 0)
                objDevParam.FirmVer = strTemp;

            ret = STD_Comm.GetSerialNumber(out strTemp);
            if (ret >= 0)
                objDevParam.SerialNumber = strTemp;

            ret = STD_Comm.GetCardFun(out nTemp);
            if (ret >= 0)
                objDevParam.CardFun = nTemp;

            // Options come back as text, and integer ones are kept only when Int32.TryParse
            // succeeds. A non-numeric reply therefore leaves the field at its default, just as a
            // failed read does.
            ret = STD_Comm.GetSysOption("FaceFunOn", out strTemp);
            if (ret >= 0)
            {
                if (Int32.TryParse(strTemp, out nTemp))
                {
                    objDevParam.FaceFunOn = nTemp;
                }
            }

            // The IP address is kept as text without any parsing, unlike the netmask and gateway
            // below.
            ret = STD_Comm.GetDeviceIP(out strTemp);
            if (ret >= 0)
                objDevParam.IPAddress = strTemp;

            // The netmask and gateway are stored only if IPAddress.TryParse accepts them, and what
            // is kept is the original text, not the parsed address.
            ret = STD_Comm.GetSysOption("NetMask", out strTemp);
            if (ret >= 0)
            {
                IPAddress aIP;
                if (IPAddress.TryParse(strTemp, out aIP))
                {
                    objDevParam.NetMask = strTemp;
                }
            }

            ret = STD_Comm.GetSysOption("GATEIPAddress", out strTemp);
            if (ret >= 0)
            {
                IPAddress aGateway;
                if (IPAddress.TryParse(strTemp, out aGateway))
                {
                    objDevParam.GATEIPAddress = strTemp;
                }
            }

            ret = STD_Comm.GetSysOption("MachineType", out strTemp);
            if (ret >= 0)
                objDevParam.MachineType = strTemp;

            ret = STD_Comm.GetSysOption("~ZKFPVersion", out strTemp);
            if (ret >= 0)
                objDevParam.ZKFPVersion = strTemp;

            // Device info codes return integers directly, so these fields need no parsing.
            ret = STD_Comm.GetDeviceInfo(DeviceInfoCode.DEFAULT_MACHINE_NO, out nTemp);
            if (ret >= 0)
                objDevParam.MachineNumber = nTemp;

            // Example: a stored index of 3 gives "9600", which the transform block later parses
            // into Model.Baudrate 9600; an index of 9 gives "115200".
            ret = STD_Comm.GetDeviceInfo(DeviceInfoCode.RS232_BAUD_INDEX, out nTemp);
            if (ret >= 0)
            {
                // Index 0 through 6 maps to 1200 through 57600, and any other index is treated as
                // 115200.
                switch (nTemp)
                {
                    case 0:
                        objDevParam.RS232BaudRate = "1200";
                        break;
                    case 1:
                        objDevParam.RS232BaudRate = "2400";
                        break;
                    case 2:
                        objDevParam.RS232BaudRate = "4800";
                        break;
                    case 3:
                        objDevParam.RS232BaudRate = "9600";
                        break;
                    case 4:
                        objDevParam.RS232BaudRate = "19200";
                        break;
                    case 5:
                        objDevParam.RS232BaudRate = "38400";
                        break;
                    case 6:
                        objDevParam.RS232BaudRate = "57600";
                        break;
                    default:
                        objDevParam.RS232BaudRate = "115200";
                        break;
                }
            }

            // The fingerprint thresholds come from device info codes. The face thresholds just
            // below are text options that must parse as integers.
            ret = STD_Comm.GetDeviceInfo(DeviceInfoCode.FP_1_1_THRESHOLD, out nTemp);//threshold1v1 
            if (ret >= 0)
                objDevParam.FP1_1Threshold = nTemp;

            ret = STD_Comm.GetDeviceInfo(DeviceInfoCode.FP_1_N_THRESHOLD, out nTemp);//threshold1vN
            if (ret >= 0)
                objDevParam.FP1_NThreshold = nTemp;

            ret = STD_Comm.GetSysOption("~FaceVThr", out strTemp);//thresholdFace1v1
            if (ret >= 0)
            {
                if (Int32.TryParse(strTemp, out nTemp))
                {
                    objDevParam.Face1_1Threshold = nTemp;
                }
            }

            ret = STD_Comm.GetSysOption("~FaceMThr", out strTemp);//thresholdFace1vN
            if (ret >= 0)
            {
                if (Int32.TryParse(strTemp, out nTemp))
                {
                    objDevParam.Face1_NThreshold = nTemp;
                }
            }

            ret = STD_Comm.GetDeviceInfo(DeviceInfoCode.ONLY_1_1_MODE, out nTemp);//1:1 certification only means no longer support 1:N method identity ( doesn't have the technical realization)
            if (ret >= 0)
                objDevParam.Only1_1Mode = nTemp;

            ret = STD_Comm.GetDeviceInfo(DeviceInfoCode.ONLY_CHECK_CARD, out nTemp);// checking method: -1: payroll card only 1:1 validation. 0: payroll card only 1:N validation(in this mode CardVericationMode parameter is invalid, after verifying the payroll card just verify fingerprint  ,1:except right under the premise of identity+fingerprint.2:its only verify payroll card
            if (ret >= 0)
                objDevParam.OnlyCheckCard = nTemp;

            ret = STD_Comm.GetDeviceInfo(DeviceInfoCode.MIFARECARD_MUST_REGISTER, out nTemp);// Mifare card have to register
            if (ret >= 0)
                objDevParam.MifireMustRegistered = nTemp;

            // Each card-related option below is kept only when it parses as an integer,
            // independently of the others.
            ret = STD_Comm.GetSysOption("~RFCardOn", out strTemp);
            if (ret >= 0)
            {
                if (Int32.TryParse(strTemp, out nTemp))
                {
                    objDevParam.RFCardOn = nTemp;
                }
            }

            ret = STD_Comm.GetSysOption("~MIFARE", out strTemp);
            if (ret >= 0)
            {
                if (Int32.TryParse(strTemp, out nTemp))
                {
                    objDevParam.Mifire = nTemp;
                }
            }

            ret = STD_Comm.GetSysOption("~MIFAREID", out strTemp);
            if (ret >= 0)
            {
                if (Int32.TryParse(strTemp, out nTemp))
                {
                    objDevParam.MifireId = nTemp;
                }
            }

            // STD_SetDeviceParam uses the same split when writing back, keyed on the stored
            // Device's TFT flag. On a TFT terminal, FreeType is therefore neither read nor
            // written.
            if (objDevParam.IsTFTMachine)
            {
                ret = STD_Comm.GetSysOption("FreeTime", out strTemp);
                if (ret >= 0)
                {
                    if (Int32.TryParse(strTemp, out nTemp))
                    {
                        objDevParam.FreeTime = nTemp;
                    }
                }
            }
            else
            {
                ret = STD_Comm.GetDeviceInfo(DeviceInfoCode.IDLE_TYPE, out nTemp);
                if (ret >= 0)
                    objDevParam.FreeType = nTemp; // IDLE configuration ,reserved parameter

                ret = STD_Comm.GetDeviceInfo(DeviceInfoCode.IDLE_TIME, out nTemp);
                if (ret >= 0)
                    objDevParam.FreeTime = nTemp;// idle time
            }

            // Model.DateFormat receives this value narrowed to short in the transform block.
            ret = STD_Comm.GetDeviceInfo(DeviceInfoCode.DATE_FMT, out nTemp);
            if (ret >= 0)
                objDevParam.DateFormat = nTemp;// date format: 0-Y-M-D 1-M-D-Y 2-D-M-Y

            // NoDisplayFun has to be read before the UI language, because it decides which option
            // the language is read from.
            ret = STD_Comm.GetSysOption("NoDisplayFun", out strTemp);
            if (ret >= 0)
            {
                if (Int32.TryParse(strTemp, out nTemp))
                {
                    objDevParam.NoDisplayFun = nTemp;
                }
            }

            // NoDisplayFun selects which option holds the UI language: NewVoice when it is 1,
            // NewLng otherwise. strTemp is reused as both the option name and the result.
            strTemp = objDevParam.NoDisplayFun == 1 ? "NewVoice" : "NewLng";
            ret = STD_Comm.GetSysOption(strTemp, out strTemp);
            if (ret >= 0)
            {
                if (Int32.TryParse(strTemp, out nTemp))
                {
                    objDevParam.UILanguage = nTemp;
                }
            }

            // Voice prompt, and the network, serial and RS485 flags further down, come from device
            // info codes. VRYVH, KeyPadBeep, TOMenu and VOLUME are text options.
            ret = STD_Comm.GetDeviceInfo(DeviceInfoCode.VOICE_PROMPT_ENABLED, out nTemp);
            if (ret >= 0)
                objDevParam.VoiceTipsOn = nTemp;// voice prompt: 1-on 0-off

            ret = STD_Comm.GetSysOption("VRYVH", out strTemp);
            if (ret >= 0)
            {
                if (Int32.TryParse(strTemp, out nTemp))
                {
                    objDevParam.VRYVH = nTemp;
                }
            }

            ret = STD_Comm.GetSysOption("KeyPadBeep", out strTemp);
            if (ret >= 0)
            {
                if (Int32.TryParse(strTemp, out nTemp))
                {
                    objDevParam.KeyPadBeep = nTemp;
                }
            }

            ret = STD_Comm.GetSysOption("TOMenu", out strTemp);
            if (ret >= 0)
            {
                if (Int32.TryParse(strTemp, out nTemp))
                {
                    objDevParam.TOMenu = nTemp;
                }
            }

            ret = STD_Comm.GetSysOption("VOLUME", out strTemp);
            if (ret >= 0)
            {
                if (Int32.TryParse(strTemp, out nTemp))
                {
                    objDevParam.VOLUME = nTemp;
                }
            }

            ret = STD_Comm.GetDeviceInfo(DeviceInfoCode.IS_NET_SUPPORTED, out nTemp);
            if (ret >= 0)
                objDevParam.NetOn = nTemp; // not used at the moment.can set network,and interface in the way of TCP.

            ret = STD_Comm.GetDeviceInfo(DeviceInfoCode.IS_USB_SUPPORTED, out nTemp);
            if (ret >= 0)
                objDevParam.RS232On = nTemp;// RS232 : 1-on 0-off

            ret = STD_Comm.GetDeviceInfo(DeviceInfoCode.SUCPORT_485, out nTemp);
            if (ret >= 0)
                objDevParam.RS485On = nTemp;// if onal RS485 on 

            // This read uses its own nRet, so ret keeps the RS485 result that the method returns
            // at the end.
            int nRet = STD_Comm.GetSysOption("CompatOldFirmware", out strTemp);
            if (nRet >= 0)
            {
                objDevParam.CompatOldFirmware = strTemp;
            }
            // FingerFunOn is read only when the device reports CompatOldFirmware as "0".
            if (objDevParam.CompatOldFirmware == "0")
            {
                // CompatOldFirmware and FingerFunOn are kept as raw text, without parsing.
                nRet = STD_Comm.GetSysOption("FingerFunOn", out strTemp);
                if (nRet >= 0)
                {
                    objDevParam.FingerFunOn = strTemp;
                }
            }

            #region transform
            // These are fixed values for a single-door, single-reader terminal with no auxiliary
            // inputs or outputs.
            Model.device_type = 1000;
            Model.acpanel_type = 1;
            Model.door_count = 1;
            Model.reader_count = 1;
            Model.aux_in_count = 0;
            Model.aux_out_count = 0;
            // Fields whose reads failed carry whatever ObjDeviceParam held, so Model receives
            // those values rather than keeping its earlier ones.
            Model.platform = objDevParam.Platform;
            Model.device_name = objDevParam.DeviceName;
            // CardFun 1 marks a card-only machine, and for such a machine the fingerprint version
            // is forced to 0.
            Model.IsOnlyRFMachine = (objDevParam.CardFun == 1 ? 1 : 0);
            Model.PinWidth = objDevParam.PinWidth;
            Model.IsTFTMachine = objDevParam.IsTFTMachine;
            Model.max_finger_count = objDevParam.MaxUserFingerCount;
            // Counts are narrowed to short, so values above 32767 wrap.
            Model.fingercount = (short)objDevParam.TemplateCount;
            Model.max_user_count = objDevParam.MaxUserCount;
            Model.usercount = (short)objDevParam.UserCount;
            Model.FirmwareVersion = objDevParam.FirmVer;
            Model.sn = objDevParam.SerialNumber;
            Model.CardFun = objDevParam.CardFun;
            Model.FaceFunOn = objDevParam.FaceFunOn;
            // The network fields are copied as text. A failed or unparsable netmask or gateway
            // read still overwrites Model with the ObjDeviceParam value.
            Model.IP = objDevParam.IPAddress;
            Model.subnet_mask = objDevParam.NetMask;
            Model.gateway = objDevParam.GATEIPAddress;
            // An unparsable version string gives 0.
            Int32.TryParse(objDevParam.ZKFPVersion, out nTemp);
            Model.FpVersion = nTemp;
            if (objDevParam.CardFun == 1)
                Model.FpVersion = 0;
            Model.MachineNumber = objDevParam.MachineNumber;
            // The baud string always parses, because the switch above fills it with a numeric
            // rate. A failed index read leaves it unset, and the rate then becomes 0.
            Int32.TryParse(objDevParam.RS232BaudRate, out nTemp);
            Model.Baudrate = nTemp;
            // UserExtFmt is copied back from the stored Device, so this round trip does not change
            // it.
            Model.UserExtFmt = objDevParam.UserExtFmt;
            Model.FP1_1Threshold = objDevParam.FP1_1Threshold;
            Model.FP1_NThreshold = objDevParam.FP1_NThreshold;
            Model.Face1_1Threshold = objDevParam.Face1_1Threshold;
            Model.Face1_NThreshold = objDevParam.Face1_NThreshold;
            Model.Only1_1Mode = objDevParam.Only1_1Mode;
            Model.OnlyCheckCard = objDevParam.OnlyCheckCard;
            Model.MifireMustRegistered = objDevParam.MifireMustRegistered;
            Model.RFCardOn = objDevParam.RFCardOn;
            Model.Mifire = objDevParam.Mifire;
            Model.MifireId = objDevParam.MifireId;
            Model.NetOn = objDevParam.NetOn;
            Model.RS232On = objDevParam.RS232On;
            Model.RS485On = objDevParam.RS485On;
            Model.FreeType = objDevParam.FreeType;
            Model.FreeTime = objDevParam.FreeTime;
            // DateFormat and UILanguage are narrowed to short in the same way as the counts.
            Model.DateFormat = (short)objDevParam.DateFormat;
            Model.NoDisplayFun = objDevParam.NoDisplayFun;
            Model.UILanguage = (short)objDevParam.UILanguage;
            Model.VoiceTipsOn = objDevParam.VoiceTipsOn;
            Model.TOMenu = objDevParam.TOMenu;
            Model.VOLUME = objDevParam.VOLUME;
            Model.VRYVH = objDevParam.VRYVH;
            Model.KeyPadBeep = objDevParam.KeyPadBeep;
            // FingerFunOn reaches Model with its default text unless the device reported
            // CompatOldFirmware as "0".
            Model.CompatOldFirmware = objDevParam.CompatOldFirmware;
            Model.FingerFunOn = objDevParam.FingerFunOn;
            #endregion

            // This is the result of the RS485 read alone; earlier failed reads do not show in it.
            return ret;
        }

        /// <summary>
        /// Values are written in a fixed order, and the first failure is logged and returned.
        /// Values written before that failure stay on the device.
        /// </summary>
        public int STD_SetDeviceParam(Machines Model)
        {
            int ret = 0;

            if (null == STD_Comm)
                return ErrNotInitialized;

            // Model.FpVersion goes out as text. Each failure is logged with its own label, which
            // is not always the option name: for example Threshold121 for FP_1_1_THRESHOLD and
            // IdleType for IDLE_TYPE.
            ret = STD_Comm.SetSysOption("~ZKFPVersion", Model.FpVersion.ToString());
            if (ret < 0)
            {
                LogServer.Log(string.Format("Set {0} error. Error code is {1}", "ZKFPVersion", ret), true);
                return ret;
            }

            ret = STD_Comm.SetDeviceInfo(DeviceInfoCode.FP_1_1_THRESHOLD, Model.FP1_1Threshold);
            if (ret < 0)
            {
                LogServer.Log(string.Format("Set {0} error. Error code is {1}", "Threshold121", ret), true);
                return ret;
            }

            ret = STD_Comm.SetDeviceInfo(DeviceInfoCode.FP_1_N_THRESHOLD, Model.FP1_NThreshold);
            if (ret < 0)
            {
                LogServer.Log(string.Format("Set {0} error. Error code is {1}", "Threshold12N", ret), true);
                return ret;
            }

            ret = STD_Comm.SetSysOption("~FaceVThr", Model.Face1_1Threshold.ToString());
            if (ret < 0)
            {
                LogServer.Log(string.Format("Set {0} error. Error code is {1}", "FaceVThr", ret), true);
                return ret;
            }

            ret = STD_Comm.SetSysOption("~FaceMThr", Model.Face1_NThreshold.ToString());
            if (ret < 0)
            {
                LogServer.Log(string.Format("Set {0} error. Error code is {1}", "FaceMThr", ret), true);
                return ret;
            }

            ret = STD_Comm.SetDeviceInfo(DeviceInfoCode.ONLY_1_1_MODE, Model.Only1_1Mode);
            if (ret < 0)
            {
                LogServer.Log(string.Format("Set {0} error. Error code is {1}", "Only1_1Mode", ret), true);
                return ret;
            }

            ret = STD_Comm.SetDeviceInfo(DeviceInfoCode.ONLY_CHECK_CARD, Model.OnlyCheckCard);
            if (ret < 0)
            {
                LogServer.Log(string.Format("Set {0} error. Error code is {1}", "OnlyCheckCard", ret), true);
                return ret;
            }

            ret = STD_Comm.SetDeviceInfo(DeviceInfoCode.MIFARECARD_MUST_REGISTER, Model.MifireMustRegistered);
            if (ret < 0)
            {
                LogServer.Log(string.Format("Set {0} error. Error code is {1}", "MifareCardHaveToRegister", ret), true);
                return ret;
            }

            // TFT machines store the idle time as the FreeTime option. Other machines use the idle
            // type and idle time device info codes.
            if (STD_Comm.Device.IsTFTMachine)
            {
                // The branch tests STD_Comm.Device.IsTFTMachine, not Model.IsTFTMachine, so the
                // stored device decides. On TFT terminals Model.FreeType is not written.
                ret = STD_Comm.SetSysOption("FreeTime", Convert.ToString(Model.FreeTime));
                if (ret < 0)
                {
                    LogServer.Log(string.Format("Set {0} error. Error code is {1}", "FreeTime", ret), true);
                    return ret;
                }
            }
            else
            {
                ret = STD_Comm.SetDeviceInfo(DeviceInfoCode.IDLE_TYPE, Model.FreeType);
                if (ret < 0)
                {
                    LogServer.Log(string.Format("Set {0} error. Error code is {1}", "IdleType", ret), true);
                    return ret;
                }

                ret = STD_Comm.SetDeviceInfo(DeviceInfoCode.IDLE_TIME, Model.FreeTime);
                if (ret < 0)
                {
                    LogServer.Log(string.Format("Set {0} error. Error code is {1}", "IdleTime", ret), true);
                    return ret;
                }
            }

            // The date format goes under DATE_FMT, the same code STD_GetDeviceParam reads, so a
            // read-then-write round trip keeps it.
            ret = STD_Comm.SetDeviceInfo(DeviceInfoCode.DATE_FMT, Model.DateFormat);
            if (ret < 0)
            {
                LogServer.Log(string.Format("Set {0} error. Error code is {1}", "DateFormat", ret), true);
                return ret;
            }

            ret = STD_Comm.SetDeviceInfo(DeviceInfoCode.VOICE_PROMPT_ENABLED, Model.VoiceTipsOn);
            if (ret < 0)
            {
                LogServer.Log(string.Format("Set {0} error. Error code is {1}", "VoiceEnabled", ret), true);
                return ret;
            }

            // These integer settings are written as text options with Convert.ToString, matching
            // the Int32.TryParse on the read side.
            ret = STD_Comm.SetSysOption("VRYVH", Convert.ToString(Model.VRYVH));
            if (ret < 0)
            {
                LogServer.Log(string.Format("Set {0} error. Error code is {1}", "VRYVH", ret), true);
                return ret;
            }

            ret = STD_Comm.SetSysOption("KeyPadBeep", Convert.ToString(Model.KeyPadBeep));
            if (ret < 0)
            {
                LogServer.Log(string.Format("Set {0} error. Error code is {1}", "KeyPadBeep", ret), true);
                return ret;
            }

            ret = STD_Comm.SetSysOption("TOMenu", Convert.ToString(Model.TOMenu));
            if (ret < 0)
            {
                LogServer.Log(string.Format("Set {0} error. Error code is {1}", "TOMenu", ret), true);
                return ret;
            }

            ret = STD_Comm.SetSysOption("VOLUME", Convert.ToString(Model.VOLUME));
            if (ret < 0)
            {
                LogServer.Log(string.Format("Set {0} error. Error code is {1}", "VOLUME", ret), true);
                return ret;
            }

            // The network, serial and RS485 flags are written last, so a failure in any earlier
            // step leaves them as they were on the device.
            ret = STD_Comm.SetDeviceInfo(DeviceInfoCode.IS_NET_SUPPORTED, Model.NetOn);
            if (ret < 0)
            {
                LogServer.Log(string.Format("Set {0} error. Error code is {1}", "NetworkEnabled", ret), true);
                return ret;
            }

            ret = STD_Comm.SetDeviceInfo(DeviceInfoCode.IS_USB_SUPPORTED, Model.RS232On);
            if (ret < 0)
            {
                LogServer.Log(string.Format("Set {0} error. Error code is {1}", "RS232Enabled", ret), true);
                return ret;
            }

            ret = STD_Comm.SetDeviceInfo(DeviceInfoCode.SUCPORT_485, Model.RS485On);
            if (ret < 0)
            {
                LogServer.Log(string.Format("Set {0} error. Error code is {1}", "RS485Enabled", ret), true);
                return ret;
            }

            // Reaching this line means every write succeeded, and ret is the non-negative result
            // of the RS485 write.
            return ret;
        }

        /// <summary>
        /// Reads the door settings into a PullSDK ObjDoorInfo and then copies them into
        /// objDoorParam. Each value is read on its own, and a failed or unparsable read leaves the
        /// ObjDoorInfo value in place.
        /// </summary>
        public int STD_GetDoorParam(AccDoor objDoorParam)
        {
            int ret = 0;

            if (null == STD_Comm)
                return ErrNotInitialized;

            int nTemp;
            string strTemp;
            // ObjDoorInfo only carries the values between the reads and the copy at the end.
            OBMEVAN.Data.Model.PullSDK.ObjDoorInfo objDoorInfo = new OBMEVAN.Data.Model.PullSDK.ObjDoorInfo(DoorType.AUXILIARY_TYPE);

            ret = 0;
            ret = STD_Comm.GetSysOption("DSM", out strTemp);
            if (ret >= 0)
            {
                if (Int32.TryParse(strTemp, out nTemp))
                {
                    // The device DSM value is shifted up by one and anything above 2 wraps to 0.
                    // So device 0 becomes 1, 1 becomes 2, and 2 becomes 0. STD_SetDoorParam
                    // applies the inverse mapping.
                    nTemp++;
                    nTemp = nTemp > 2 ? 0 : nTemp;
                    objDoorInfo.DoorSensorType = nTemp;
                }
            }
            ret = STD_Comm.GetSysOption("ODD", out strTemp);
            if (ret >= 0)
            {
                if (Int32.TryParse(strTemp, out nTemp))
                {
                    objDoorInfo.DoorDetectortime = nTemp;
                }
            }

            ret = STD_Comm.GetSysOption("MasterState", out strTemp);
            if (ret >= 0)
            {
                if (Int32.TryParse(strTemp, out nTemp))
                {
                    objDoorInfo.DoorReaderIOState = nTemp;
                }
            }
            // Lock drive time is the only door value read through a device info code; the others
            // are text options.
            ret = STD_Comm.GetDeviceInfo(DeviceInfoCode.LOCK_DRIVE_TIME, out nTemp);
            if (ret >= 0)
                objDoorInfo.DoorDrivertime = nTemp; // lock driver time

            ret = STD_Comm.GetSysOption("DoorSensorTimeout", out strTemp);
            if (ret >= 0)
            {
                if (Int32.TryParse(strTemp, out nTemp))
                {
                    objDoorInfo.DoorSensorTimeout = nTemp;
                }
            }
            ret = STD_Comm.GetSysOption("ERRTimes", out strTemp);
            if (ret >= 0)
            {
                if (Int32.TryParse(strTemp, out nTemp))
                {
                    objDoorInfo.ERRTimes = nTemp;
                }
            }
            ret = STD_Comm.GetSysOption("SRBOn", out strTemp);
            if (ret >= 0)
            {
                if (Int32.TryParse(strTemp, out nTemp))
                {
                    objDoorInfo.SRBOn = nTemp;
                }
            }

            // objDoorParam is the caller's object, so these assignments are what the caller sees.
            // Fields whose reads failed receive ObjDoorInfo's values, not their previous ones.
            objDoorParam.door_sensor_status = objDoorInfo.DoorSensorType;
            objDoorParam.sensor_delay = objDoorInfo.DoorDetectortime;
            objDoorParam.readerIOState =  objDoorInfo.DoorReaderIOState;
            objDoorParam.lock_delay = objDoorInfo.DoorDrivertime;
            objDoorParam.card_intervaltime = objDoorInfo.DoorIntertime;
            objDoorParam.DoorSensorTimeout = objDoorInfo.DoorSensorTimeout;
            objDoorParam.ERRTimes = objDoorInfo.ERRTimes;

            objDoorParam.SRBOn = objDoorInfo.SRBOn;
            
            // This reflects only the last read (SRBOn).
            return ret;
        }

        /// <summary>
        /// Writes one door's settings in a fixed order, logging and returning the first failure.
        /// Writes made before that failure stay on the device.
        /// </summary>
        public int STD_SetDoorParam(AccDoor objDoorParam, int DefaultTimeZoneId)
        {
            int ret = 0;
            if (null == STD_Comm)
                return ErrNotInitialized;

            // If the lock function is off, the method returns 0 without writing any door setting.
            if (STD_Comm.LockFunOn < 1)
                return 0;

            int nTemp = 0;
            ret = 0;
            // This is the inverse of the read mapping in STD_GetDoorParam: 1 becomes 0 and 2
            // becomes 1. Stored 0 goes to -1 and is sent as 2. Keep both mappings in step, or a
            // read-then-write round trip changes the sensor mode.
            nTemp = objDoorParam.door_sensor_status - 1;
            nTemp = nTemp < 0 ? 2 : nTemp;
            ret = STD_Comm.SetSysOption("DSM", nTemp.ToString());
            if (ret < 0)
            {
                LogServer.Log(string.Format("Set {0} error. Error code is {1}", "DSM", ret), true);
                return ret;
            }

            // The sensor delay, reader state, timeout, error count and SRBOn settings are written
            // as text with ToString, matching the parsing in STD_GetDoorParam.
            ret = STD_Comm.SetSysOption("ODD", objDoorParam.sensor_delay.ToString());
            if (ret < 0)
            {
                LogServer.Log(string.Format("Set {0} error. Error code is {1}", "ODD", ret), true);
                return ret;
            }

            ret = STD_Comm.SetSysOption("MasterState", objDoorParam.readerIOState.ToString());
            if (ret < 0)
            {
                LogServer.Log(string.Format("Set {0} error. Error code is {1}", "MasterState", ret), true);
                return ret;
            }

            // Lock drive time is the one door value written through SetDeviceInfo, mirroring how
            // STD_GetDoorParam reads it.
            ret = STD_Comm.SetDeviceInfo(DeviceInfoCode.LOCK_DRIVE_TIME, objDoorParam.lock_delay);
            if (ret < 0)
            {
                LogServer.Log(string.Format("Set {0} error. Error code is {1}", "LockDrivingTime", ret), true);
                return ret;
            }

            ret = STD_Comm.SetSysOption("DoorSensorTimeout", objDoorParam.DoorSensorTimeout.ToString());
            if (ret < 0)
            {
                LogServer.Log(string.Format("Set {0} error. Error code is {1}", "DoorSensorTimeout", ret), true);
                return ret;
            }

            ret = STD_Comm.SetSysOption("ERRTimes", objDoorParam.ERRTimes.ToString());
            if (ret < 0)
            {
                LogServer.Log(string.Format("Set {0} error. Error code is {1}", "ERRTimes", ret), true);
                return ret;
            }

            ret = STD_Comm.SetSysOption("SRBOn", objDoorParam.SRBOn.ToString());
            if (ret < 0)
            {
                LogServer.Log(string.Format("Set {0} error. Error code is {1}", "SRBOn", ret), true);
                return ret;
            }

            // The normal-open time zone is written only on TFT machines.
            if (STD_Comm.Device.IsTFTMachine)
            {
                // NormalOpenTZ goes through STD_SetOpenTimeZone, which writes it as the ~DOTZ
                // option.
                ret = STD_SetOpenTimeZone(objDoorParam.NormalOpenTZ);
                if (ret < 0)
                {
                    LogServer.Log(string.Format("Set {0} error. Error code is {1}", "NormalOpenTZ", ret), true);
                    return ret;
                }
            }

            // The door's time zones and verify mode are always written as group 1, valid on
            // holidays.
            Group aGroup = new Group();
            List<Group> lstGroup = new List<Group>();

            // Group 1 is the group that STD_InitializeDeviceData's unlock combination refers to,
            // so this call overwrites that default group with the door's own zones.
            aGroup.GroupNo = 1;
            aGroup.TimeZoneId1 = objDoorParam.GroupTZ1;
            aGroup.TimeZoneId2 = objDoorParam.GroupTZ2;
            aGroup.TimeZoneId3 = objDoorParam.GroupTZ3;
            aGroup.ValidOnHoliday = 1;
            // The door's opening type becomes the group's verify mode.
            aGroup.VerifyMode = objDoorParam.opendoor_type;
            lstGroup.Add(aGroup);

            // SetGroup's result is returned whether or not it failed. Unlike the steps above, a
            // failure here is not logged.
            ret = STD_Comm.SetGroup(lstGroup);
            if (ret < 0)
            return ret;
            return ret;
        }

        /// <summary>
        /// Reads eleven settings in the numbered order and stops at the first failed read. Only
        /// step 6 can be skipped without stopping, when the TFT query itself fails.
        /// </summary>
        public int STD_GetWiegandFmt(out STD_WiegandFmt WiegandFmt)
        {
            int ret = 0;
            int nTemp;
            bool bIsTFTMachine;
            string strTemp;
            STD_WiegandFmt aWiegandFmt = new STD_WiegandFmt();

            ret = 0;

            // WiegandFmt stays null unless every step succeeds.
            WiegandFmt = null;

            if (null == STD_Comm)
                return ErrNotInitialized;

            // get device type
            STD_Comm.IsTFTMachine(out bIsTFTMachine);

            //1.
            ret = STD_Comm.GetSysOption("WiegandFmt", out strTemp);
            if (ret < 0)
                return ret;

            // Formats are kept as the device's text, while the numeric output values below come
            // from device info codes.
            aWiegandFmt.OutWiegandFmt = strTemp;

            //2.
            ret = STD_Comm.GetDeviceInfo(DeviceInfoCode.DURESS_SET, out nTemp);
            if (ret < 0)
                return ret;

            aWiegandFmt.OutFailureId = nTemp;

            //3.
            ret = STD_Comm.GetDeviceInfo(DeviceInfoCode.AREA_CODE, out nTemp);
            if (ret < 0)
                return ret;

            aWiegandFmt.OutAreaCode = nTemp;

            //4.
            ret = STD_Comm.GetDeviceInfo(DeviceInfoCode.WIEGAND_ODD, out nTemp);//wiegand output pulse interval, can differ from the wiegand input pulse interval.
            if (ret < 0)
                return ret;

            aWiegandFmt.OutPulseInterval = nTemp;

            //5.
            ret = STD_Comm.GetDeviceInfo(DeviceInfoCode.WIEGAND_WIDTH, out nTemp);//Negative pulse width, but that is not negative pulse interval, it is independent with the wigand input pulse interval.
            if (ret < 0)
                return ret;

            aWiegandFmt.OutPulseWidth = nTemp;

            //6.
            if (STD_Comm.IsTFTMachine(out bIsTFTMachine) >= 0)
            {
                // Which option holds the output content depends on the TFT flag from the query
                // just above, not on STD_Comm.Device.IsTFTMachine.
                if (bIsTFTMachine)
                {
                    ret = STD_Comm.GetSysOption("WiegandOutType", out strTemp);
                    if (ret < 0)
                        return ret;
                }
                else
                {
                    ret = STD_Comm.GetSysOption("WiegandID", out strTemp);
                    if (ret < 0)
                        return ret;
                }
                // An unparsable value gives 0.
                Int32.TryParse(strTemp, out nTemp);

                aWiegandFmt.OutContent = nTemp; //output information.
            }

            //7.
            ret = STD_Comm.GetSysOption("ExtWiegandInFmt", out strTemp);
            if (ret < 0)
                return ret;

            aWiegandFmt.InWiegandFmt = strTemp;

            //8.
            ret = STD_Comm.GetSysOption("ExtWGInBitsCount", out strTemp);
            if (ret < 0)
                return ret;
            // For these input settings a parse failure gives 0 while the read still counts as a
            // success, so 0 may mean either a real 0 or unreadable text.
            Int32.TryParse(strTemp, out nTemp);
            aWiegandFmt.InBitCount = nTemp;

            //9.
            ret = STD_Comm.GetSysOption("ExtWGInPulseWidth", out strTemp);
            if (ret < 0)
                return ret;
            Int32.TryParse(strTemp, out nTemp);
            aWiegandFmt.InPulseWidth = nTemp;


            //10.
            ret = STD_Comm.GetSysOption("ExtWGInPulseInterval", out strTemp);
            if (ret < 0)
                return ret;
            Int32.TryParse(strTemp, out nTemp);
            aWiegandFmt.InPulseInterval = nTemp;

            //11.
            ret = STD_Comm.GetSysOption("WiegandInType", out strTemp);
            if (ret < 0)
                return ret;
            Int32.TryParse(strTemp, out nTemp);

            aWiegandFmt.InContent = nTemp; //Input information.

            // The result is a fresh object copied field by field from the working one and assigned
            // only after all eleven steps. This is how WiegandFmt stays null on any failure.
            WiegandFmt = new STD_WiegandFmt();
            WiegandFmt.InBitCount = aWiegandFmt.InBitCount;
            WiegandFmt.InContent = aWiegandFmt.InContent;
            WiegandFmt.InPulseInterval = aWiegandFmt.InPulseInterval;
            WiegandFmt.InPulseWidth = aWiegandFmt.InPulseWidth;
            WiegandFmt.InWiegandFmt = aWiegandFmt.InWiegandFmt;
            WiegandFmt.OutAreaCode = aWiegandFmt.OutAreaCode;
            WiegandFmt.OutContent = aWiegandFmt.OutContent;
            WiegandFmt.OutFailureId = aWiegandFmt.OutFailureId;
            WiegandFmt.OutPulseInterval = aWiegandFmt.OutPulseInterval;
            WiegandFmt.OutPulseWidth = aWiegandFmt.OutPulseWidth;
            WiegandFmt.OutWiegandFmt = aWiegandFmt.OutWiegandFmt;

            return ret;
        }

        /// <summary>
        /// Writes the same eleven settings in the same order that STD_GetWiegandFmt reads them, so
        /// a value read can be written back as is. WiegandFmt must not be null. The first failed
        /// write is returned without logging, and earlier writes stay on the device.
        /// </summary>
        public int STD_SetWiegandFmt(STD_WiegandFmt WiegandFmt)
        {
            int ret = 0;

            if (null == STD_Comm)
                return ErrNotInitialized;

            //1.
            ret = STD_Comm.SetSysOption("WiegandFmt", WiegandFmt.OutWiegandFmt);
            if (ret < 0)
                return ret;

            //2.
            ret = STD_Comm.SetDeviceInfo(DeviceInfoCode.DURESS_SET, WiegandFmt.OutFailureId);
            if (ret < 0)
                return ret;

            //3.
            ret = STD_Comm.SetDeviceInfo(DeviceInfoCode.AREA_CODE, WiegandFmt.OutAreaCode);
            if (ret < 0)
                return ret;

            //4.
            ret = STD_Comm.SetDeviceInfo(DeviceInfoCode.WIEGAND_ODD, WiegandFmt.OutPulseInterval);
            if (ret < 0)
                return ret;

            //5.
            ret = STD_Comm.SetDeviceInfo(DeviceInfoCode.WIEGAND_WIDTH, WiegandFmt.OutPulseWidth);
            if (ret < 0)
                return ret;

            //6.
            bool bIsTFTMachine;
            // If the TFT query fails, the output content is not written, but the steps after it
            // still run.
            if (STD_Comm.IsTFTMachine(out bIsTFTMachine) >= 0)
            {
                if (bIsTFTMachine)
                {
                    // Output content goes to WiegandOutType on TFT terminals and to WiegandID on
                    // others, the same choice the read side makes.
                    ret = STD_Comm.SetSysOption("WiegandOutType", WiegandFmt.OutContent.ToString());
                    if (ret < 0)
                        return ret;
                }
                else
                {
                    ret = STD_Comm.SetSysOption("WiegandID", WiegandFmt.OutContent.ToString());
                    if (ret < 0)
                        return ret;
                }
            }

            //7.
            ret = STD_Comm.SetSysOption("ExtWiegandInFmt", WiegandFmt.InWiegandFmt);
            if (ret < 0)
                return ret;

            //8.
            ret = STD_Comm.SetSysOption("ExtWGInBitsCount", WiegandFmt.InBitCount.ToString());
            if (ret < 0)
                return ret;

            //9.
            ret = STD_Comm.SetSysOption("ExtWGInPulseWidth", WiegandFmt.InPulseWidth.ToString());
            if (ret < 0)
                return ret;

            //10.
            ret = STD_Comm.SetSysOption("ExtWGInPulseInterval", WiegandFmt.InPulseInterval.ToString());
            if (ret < 0)
                return ret;

            //11.
            ret = STD_Comm.SetSysOption("WiegandInType", WiegandFmt.InContent.ToString());
            if (ret < 0)
                return ret;

            return ret;
        }

        /// <summary>
        /// A null dateTime is passed through to the comm object as null.
        /// </summary>
        public int STD_SetDeviceTime(DateTime? dateTime = null)
        {
            int ret = 0;
            if (null != STD_Comm)
            {
                ret = STD_Comm.SetDeviceTime(dateTime);
                return ret;
            }
            else
                return ErrNotInitialized;
        }

        /// <summary>
        /// The address string is forwarded unchanged. No format check is made here, unlike the
        /// IPAddress.TryParse on the netmask and gateway reads.
        /// </summary>
        public int STD_SetIpAddress(string IP)
        {
            int ret = 0;
            if (null != STD_Comm)
            {
                ret = STD_Comm.SetDeviceIP(IP);
                return ret;
            }
            else
                return ErrNotInitialized;
        }

        public int STD_SetSubnetMask(string SubnetMask, bool EffectiveImmediately = true)
        {
            int ret = 0;
            if (null != STD_Comm)
            {
                // EffectiveImmediately is forwarded to the option write.
                ret = STD_Comm.SetSysOption("NetMask", SubnetMask, EffectiveImmediately);
                return ret;
            }
            else
                return ErrNotInitialized;
        }

        public int STD_SetGateWay(string GateWay, bool EffectiveImmediately = true)
        {
            int ret = 0;
            if (null != STD_Comm)
            {
                // GATEIPAddress is the option STD_GetDeviceParam reads the gateway from, so a
                // value written here reappears there.
                ret = STD_Comm.SetSysOption("GATEIPAddress", GateWay, EffectiveImmediately);
                return ret;
            }
            else
                return ErrNotInitialized;
        }

        public int STD_SetDeviceCommPwd(int Pwd)
        {
            int ret = 0;
            if (null != STD_Comm)
            {
                // The numeric password is forwarded as is, and the comm object's code is returned.
                ret = STD_Comm.SetDeviceCommPwd(Pwd);
                return ret;
            }
            else
                return ErrNotInitialized;
        }

        //Device Capacity
        public int STD_GetRecordCount(MachineDataStatusCode code, out int count)
        {
            int ret = 0;
            count = 0;
            if (null != STD_Comm)
            {
                // The code chooses which counter or capacity GetDeviceStatus fills. count starts
                // at 0 so it is defined on the not-initialized path.
                ret = STD_Comm.GetDeviceStatus(code, out count);
                return ret;
            }
            else
                return ErrNotInitialized;
        }
        
        public int STD_SetDeviceInfo(DeviceInfoCode code,int value)
        {
            int ret = 0;
            if (null != STD_Comm)
            {
                // Writes a single device info code; STD_SetDeviceParam and STD_SetDoorParam use
                // the same SetDeviceInfo call for many codes.
                ret = STD_Comm.SetDeviceInfo(code, value);
                return ret;
            }
            else
                return ErrNotInitialized;
        }

        #endregion


        #region System paramters
        public int STD_GetFirmwareVersion(out string FirmwareVer)
        {
            int ret = 0;
            // FirmwareVer is cleared first so it is defined when -999 is returned.
            FirmwareVer = "";
            if (null != STD_Comm)
            {
                ret = STD_Comm.GetFirmwareVersion(out FirmwareVer);
                return ret;
            }
            else
                return ErrNotInitialized;
        }

        #endregion


        #region Device operation

        /// <summary>
        /// The transaction list from the comm object is passed back without conversion, together
        /// with its result code.
        /// </summary>
        public int STD_GetAllTransaction(out List<ObjTransAction> lstTransaction)
        { return  STD_Comm.GetAllTransaction(out lstTransaction); }

        public int STD_ClearGLog()
        {
            int ret = 0;
            if (null != STD_Comm)
            {
                ret = STD_Comm.ClearGLog();
                return ret;
            }
            else
                return ErrNotInitialized;
        }
        #endregion


        #region Enroll User Information


        /// <summary>
        /// Converts a database user to the device's ObjUser. Id is the numeric UserId as text, Pin
        /// is the BadgeNumber, and Group is MorecardGroupId as text.
        /// </summary>
        private ObjUser User2DevUser(UserInfo userInfo)
        {
            ObjUser objUser = new ObjUser();

            objUser.Id = userInfo.UserId.ToString();
            objUser.Pin = userInfo.BadgeNumber;
            objUser.Name = userInfo.Name;
            objUser.CardNo = userInfo.CardNo;
            objUser.Privilege = userInfo.Privilege;

            // Null card numbers and passwords are sent as empty strings, never as null.
            if (String.IsNullOrEmpty(objUser.CardNo))
                objUser.CardNo = String.Empty;

            // AccCommon.IsECardTong selects which stored password goes to the device.
            if (AccCommon.IsECardTong == 1)
                objUser.Password = userInfo.MVerifyPass;
            else
                objUser.Password = userInfo.PassWord;


            if (String.IsNullOrEmpty(objUser.Password))
                objUser.Password = String.Empty;

            objUser.Group = userInfo.MorecardGroupId.ToString();

            // Access dates are sent only when both are set, as eight digits of year, zero-padded
            // month and zero-padded day (for a four-digit year). With either one missing, both go
            // out empty.
            if (userInfo.AccStartDate != null && userInfo.AccEndDate != null)
            {
                DateTime tmpDate;

                tmpDate = (DateTime)userInfo.AccStartDate;
                objUser.StartTime = tmpDate.Year.ToString() + tmpDate.Month.ToString("00") + tmpDate.Day.ToString("00");


                tmpDate = (DateTime)userInfo.AccEndDate;
                objUser.EndTime = tmpDate.Year.ToString() + tmpDate.Month.ToString("00") + tmpDate.Day.ToString("00");
            }
            else
            {
                objUser.StartTime = String.Empty;
                objUser.EndTime = String.Empty;
            }

            return objUser;
        }


        /// <summary>
        /// lstUser is created before any check, so callers always get a list, empty when the comm
        /// object is missing or the device read fails.
        /// </summary>
        public int STD_GetAllUserInfo(out List<UserInfo> lstUser)
        {
            int ret = 0;
            lstUser = new List<UserInfo>();
            if (null != STD_Comm)
            {
                List<ObjUser> lstDevUser;
                ret = STD_Comm.GetAllUserInfo(out lstDevUser);
                if (ret < 0)
                    return ret;

                UserInfo userInfo;
                ObjUser User;
                for (int i = 0; i < lstDevUser.Count; i++)
                {
                    User = lstDevUser[i];
                    userInfo = new UserInfo();
                    // Only Pin, name, password, privilege and card number are filled; UserId,
                    // access dates and group stay at UserInfo's defaults.
                    userInfo.BadgeNumber = User.Pin;
                    userInfo.Name = User.Name;
                    userInfo.PassWord = User.Password;
                    userInfo.Privilege = User.Privilege;
                    userInfo.CardNo = User.CardNo;

                    // A user with a blank name takes the Pin as its name.
                    if (String.IsNullOrEmpty(User.Name) || User.Name.Trim() == "")
                    {
                        userInfo.Name = User.Pin;
                    }

                    // A card number of "0", or one that is blank, is read back as no card.
                    if (String.IsNullOrEmpty(User.CardNo) || User.CardNo.Trim() == "" || User.CardNo.Trim() == "0")
                    {
                        userInfo.CardNo = "";
                    }
                    lstUser.Add(userInfo);
                }

                return ret;
            }
            else
                return ErrNotInitialized;
        }

        /// <summary>
        /// Users are converted one by one with User2DevUser in input order and then sent in a
        /// single SetUserInfo call. The group id map is passed through unchanged.
        /// </summary>
        public int STD_SetUserInfo(List<UserInfo> lstUser, Dictionary<int, int> dicPullGroupId_StdGroupId)
        {
            int ret = 0;
            if (null != STD_Comm)
            {
                ObjUser DevUser;
                UserInfo aUser;
                List<ObjUser> lstDevUser = new List<ObjUser>();
                for (int i = 0; i < lstUser.Count; i++)
                {
                    aUser = lstUser[i];
                    DevUser = User2DevUser(aUser);
                    lstDevUser.Add(DevUser);
                }

                ret = STD_Comm.SetUserInfo(lstDevUser, dicPullGroupId_StdGroupId);
                return ret;
            }
            else
                return ErrNotInitialized;
        }


        public int STD_SetUserVerifyMode(List<UserVerifyType> lstUserVT)
        {
            int ret = 0;
            if (null != STD_Comm)
            {
                // The verify types are forwarded unchanged to the comm object's SetUserInfoEx.
                ret = STD_Comm.SetUserInfoEx(lstUserVT);
                return ret;
            }
            else
                return ErrNotInitialized;
        }

        /// <summary>
        /// Despite the missing STD_ prefix this follows the same pattern. It returns -999 before
        /// InitDevice, and otherwise the result of forwarding the list to the comm object's
        /// SetUserTimeZone.
        /// </summary>
        public int SetUserAutorize(List<ObjUserAuthorize> lstAuthorize)
        {
            int ret = 0;
            if (null != STD_Comm)
            {
                ret = STD_Comm.SetUserTimeZone(lstAuthorize);
                return ret;
            }
            else
                return ErrNotInitialized;
        }

        /// <summary>
        /// Users go through the same User2DevUser conversion as uploads, so the device objects
        /// carry the same Pin, card and password values.
        /// </summary>
        public int STD_DeleteUserInfo(List<UserInfo> lstUser)
        {
            int ret = 0;
            if (null != STD_Comm)
            {
                ObjUser DevUser;
                UserInfo aUser;
                List<ObjUser> lstDevUser = new List<ObjUser>();
                for (int i = 0; i < lstUser.Count; i++)
                {
                    aUser = lstUser[i];
                    DevUser = User2DevUser(aUser);
                    lstDevUser.Add(DevUser);
                }
                ret = STD_Comm.DeleteUserInfo(lstDevUser);
                return ret;
            }
            else
                return ErrNotInitialized;
        }

        public int STD_ClearUser()
        {
            int ret = 0;
            if (null != STD_Comm)
            {
                ret = STD_Comm.ClearUser();
                return ret;
            }
            else
                return ErrNotInitialized;
        }
        /// <summary>
        /// Upload user's photo to device.
        /// </summary>
        public int STD_UploadUserPhoto(List<UserInfo> lstUser)
        {
            int ret = 0;
            if (null != STD_Comm)
            {
                // The database UserInfo list is handed over as is; no conversion happens here.
                ret = STD_Comm.UploadUserPhoto(lstUser);
                return ret;
            }
            else
                return ErrNotInitialized;
        }
        #endregion

        #region Enrolled Fingerprint Template
        /// <summary>
        /// Converts a database Template into the device's ObjTemplateV10. Finger number, validity
        /// and template field are chosen by rules tied to the stored device's fingerprint version.
        /// </summary>
        private ObjTemplateV10 Template2DevTemplate(Template template)
        {
            ObjTemplateV10 objDevTemplate = new ObjTemplateV10();

            // Only the low four bits of FINGERID are kept. For example, 0x13 becomes finger 3.
            objDevTemplate.FingerID = (FingerType)(template.FINGERID & 0xf);
            objDevTemplate.Pin = template.Pin;

            // Flag 1 is cast directly, and flag 3 maps to ThreatData. Every other flag, including
            // 0, is sent as EnrollData.
            switch (template.Flag)
            {
                case 1:
                    objDevTemplate.Valid = (ValidType)template.Flag;
                    break;
                case 3:// 1&3 should be same in the iverify standard sdk
                    objDevTemplate.Valid = ValidType.ThreatData;
                    break;
                default:
                    objDevTemplate.Valid = ValidType.EnrollData;
                    break;
            }

            // The source field depends on the algorithm version. Version 9 sends TempPlate, while
            // versions 10, 11 and 30 send TEMPLATE4. Any other version leaves Template unset.
            switch (STD_Comm.Device.FpVersion)
            {
                case 9:
                    if (template.TempPlate != null)
                        objDevTemplate.Template = Convert.ToBase64String(template.TempPlate);
                    break;
                case 10:
                    if (template.TEMPLATE4 != null)
                        objDevTemplate.Template = Convert.ToBase64String(template.TEMPLATE4);
                    break;
                case 11:
                    if (template.TEMPLATE4 != null)
                        objDevTemplate.Template = Convert.ToBase64String(template.TEMPLATE4);
                    break;
                case 30:
                    if (template.TEMPLATE4 != null)
                        objDevTemplate.Template = Convert.ToBase64String(template.TEMPLATE4);
                    break;
            }

            return objDevTemplate;
        }

        public int STD_GetUserFpTemplate(int Pin, int FingerId, out Template Template)
        {
            int ret = 0;

            // Template stays null when the read fails or the device returns no object, so callers
            // must check both the code and null.
            Template = null;


            if (null == STD_Comm)
                return ErrNotInitialized;

            ObjTemplateV10 objTemplate;
            ret = STD_Comm.GetUserFPTemplate(Pin, FingerId, out objTemplate);
            if (ret < 0)
                return ret;

            if (objTemplate != null)
            {
                Template = new Template();
                Template.FINGERID = (int)objTemplate.FingerID;
                // EnrollData maps to flag 1 and ThreatData maps to 3; anything else maps to 0.
                // Valid mirrors Flag.
                Template.Flag = (short)(objTemplate.Valid == ValidType.EnrollData ? 1 :
                    objTemplate.Valid == ValidType.ThreatData ? 3 : 0);
                Template.Valid = Template.Flag;
                // TempPlate is always filled. Version 10 also fills TEMPLATE4, and every other
                // version fills TEMPLATE3 instead.
                Template.TempPlate = Convert.FromBase64String(objTemplate.Template);

                switch (STD_Comm.Device.FpVersion)
                {
                    case 10:
                        Template.TEMPLATE4 = Convert.FromBase64String(objTemplate.Template);
                        break;
                    default:
                        Template.TEMPLATE3 = Convert.FromBase64String(objTemplate.Template);
                        break;
                }
                Template.Pin = objTemplate.Pin;
            }

            return ret;
        }

        /// <summary>
        /// Converts every device template by the same flag and field rules as
        /// STD_GetUserFpTemplate, so a change to one mapping has to be made in both places.
        /// </summary>
        public int STD_GetAllUserTemplate(out List<Template> lstTemplate)
        {
            int ret = 0;
            // The list exists before any check, so callers get an empty list when initialization
            // or the device read fails.
            lstTemplate = new List<Template>();
            if (null != STD_Comm)
            {
                List<ObjTemplateV10> lstDevTemplate;
                ret = STD_Comm.GetAllUserFPTemplate(out lstDevTemplate);
                if (ret < 0)
                    return ret;

                Template aTemplate;
                ObjTemplateV10 objTemplate;

                for (int i = 0; i < lstDevTemplate.Count; i++)
                {
                    objTemplate = lstDevTemplate[i];
                    aTemplate = new Template();
                    aTemplate.FINGERID = (int)objTemplate.FingerID;
                    aTemplate.Flag = (short)(objTemplate.Valid == ValidType.EnrollData ? 1 : objTemplate.Valid == ValidType.ThreatData ? 3 : 0);
                    aTemplate.Valid = aTemplate.Flag;
                    aTemplate.TempPlate = Convert.FromBase64String(objTemplate.Template);

                    switch (STD_Comm.Device.FpVersion)
                    {
                        case 10:
                            aTemplate.TEMPLATE4 = Convert.FromBase64String(objTemplate.Template);
                            break;
                        default:
                            aTemplate.TEMPLATE3 = Convert.FromBase64String(objTemplate.Template);
                            break;
                    }
                    aTemplate.Pin = objTemplate.Pin;
                    lstTemplate.Add(aTemplate);
                }
                return ret;
            }
            else
                return ErrNotInitialized;
        }

        public int STD_SetUserFPTemplate(List<Template> lstTemplate)
        {
            // A null or empty list returns 0 without contacting the device, even if the comm
            // object is missing.
            if (lstTemplate == null || lstTemplate.Count <= 0) return 0;

            int ret = 0;
            if (null != STD_Comm)
            {
                // The database templates are handed to the comm object without conversion here.
                ret = STD_Comm.SetUserFPTemplate(lstTemplate);
                return ret;
            }
            else
                return ErrNotInitialized;
        }


        public int STD_DeleteUserFPTemplate(List<Template> lstTemplate)
        {
            int ret = 0;
            if (null != STD_Comm)
            {
                // The list is forwarded unchanged; a null or empty list is not answered early as
                // it is in STD_SetUserFPTemplate.
                ret = STD_Comm.DeleteUserFPTemplate(lstTemplate);
                return ret;
            }
            else
                return ErrNotInitialized;
        }

        public int STD_ClearUserFPTemplate()
        {
            int ret = 0;
            if (null != STD_Comm)
            {
                ret = STD_Comm.ClearFPTemplate();
                return ret;
            }
            else
                return ErrNotInitialized;
        }
        #endregion 

        #region Enrolled Face Registration Data

        /// <summary>
        /// Decodes each device face from Base64 into Template bytes and marks every face read back
        /// with FaceType 1.
        /// </summary>
        public int STD_GetAllUserFaceTemplate(out List<FaceTemp> lstFaceTemplate)
        {
            int ret = 0;
            lstFaceTemplate = new List<FaceTemp>();
            if (null != STD_Comm)
            {
                List<ObjFaceTemp> lstDevFaceTemplate;
                ret = STD_Comm.GetAllUserFaceTemplate(out lstDevFaceTemplate);
                if (ret < 0)
                    return ret;

                FaceTemp aFaceTemp;
                ObjFaceTemp objFaceTemp;

                for (int i = 0; i < lstDevFaceTemplate.Count; i++)
                {
                    objFaceTemp = lstDevFaceTemplate[i];
                    aFaceTemp = new FaceTemp();
                    aFaceTemp.ActiveTime = objFaceTemp.ActiveTime;
                    aFaceTemp.FaceId = objFaceTemp.FaceID;
                    aFaceTemp.Pin = objFaceTemp.Pin;
                    aFaceTemp.Reserve = objFaceTemp.Reserved;
                    aFaceTemp.Size = objFaceTemp.Size;
                    aFaceTemp.Template = Convert.FromBase64String(objFaceTemp.Face);
                    aFaceTemp.Valid = objFaceTemp.Valid;
                    aFaceTemp.VFCOUNT = objFaceTemp.VfCount;
                    aFaceTemp.FaceType = (byte)1;
                    lstFaceTemplate.Add(aFaceTemp);
                }
                return ret;
            }
            else
                return ErrNotInitialized;
        }

        /// <summary>
        /// Maps a database face to the device object, turning Pin into text and Template bytes into
        /// Base64. Convert.ToBase64String throws ArgumentNullException when Template is null.
        /// </summary>
        protected ObjFaceTemp DbFace2ObjFace(FaceTemp dbFace)
        {
            ObjFaceTemp Face = new ObjFaceTemp() { ActiveTime = dbFace.ActiveTime, FaceID = dbFace.FaceId, Pin = dbFace.Pin.ToString(), Reserved = dbFace.Reserve, Size = dbFace.Size, Face = Convert.ToBase64String(dbFace.Template), Valid = dbFace.Valid, VfCount = dbFace.VFCOUNT };
            return Face;
        }
        
        public int STD_SetUserFaceTemplate(List<FaceTemp> lstTemplate)
        {
            int ret = 0;
            if (null != STD_Comm)
            {
                FaceTemp face, aDbFace;
                List<ObjFaceTemp> lstFaceTemplate;
                // Faces are sorted by Pin so that all faces of one user are adjacent. Runs of the
                // same Pin are merged into a single record before upload.
                var query = from Face in lstTemplate orderby Face.Pin select Face;
                List<FaceTemp> Faces = new List<FaceTemp>();
                lstFaceTemplate = new List<ObjFaceTemp>();
                // Example with Pins 5, 5, 7 and FaceIds 0, 1, 50: the two faces of Pin 5 form a
                // run. The FaceId 50 face flushes that run as one merged record and then goes out
                // alone, so two records are sent. OrderBy is stable, so the faces of one Pin keep
                // their input order within a run.
                for (int i = 0; i < query.Count(); i++)
                {
                    aDbFace = query.ElementAt(i);

                    // A face with FaceId 50 is never merged. Any pending run is flushed first, and
                    // then this face is sent as its own record.
                    if (aDbFace.FaceId != 50)
                    {
                        // A Pin change closes the current run. The merged face goes out, and a new
                        // run starts with the current face.
                        if ((Faces.Count > 0) && (aDbFace.Pin != Faces[0].Pin))
                        {
                            face = UDisk.FaceDataConverter.MergeDBFace(Faces);
                            lstFaceTemplate.Add(DbFace2ObjFace(face));
                            Faces = new List<FaceTemp>();
                            // query.ElementAt(i) is the same face as aDbFace, so the new run
                            // starts with the face that closed the previous one.
                            Faces.Add(query.ElementAt(i));
                        }
                        else
                        {
                            Faces.Add(aDbFace);
                        }
                    }
                    else
                    {
                        if (Faces.Count > 0)
                        {
                            face = UDisk.FaceDataConverter.MergeDBFace(Faces);
                            lstFaceTemplate.Add(DbFace2ObjFace(face));
                            Faces = new List<FaceTemp>();
                        }
                        lstFaceTemplate.Add(DbFace2ObjFace(aDbFace));
                    }

                }

                // This flushes the run still pending after the last face, which is needed whenever
                // the list ends in a merged run.
                if (Faces.Count > 0)
                {
                    face = UDisk.FaceDataConverter.MergeDBFace(Faces);
                    lstFaceTemplate.Add(DbFace2ObjFace(face));
                    Faces = new List<FaceTemp>();
                }

                // All records go out in one SetUserFaceTemplate call; an empty input list sends an
                // empty list rather than returning early.
                ret = STD_Comm.SetUserFaceTemplate(lstFaceTemplate);
                return ret;
            }
            else
                return ErrNotInitialized;
        }

        /// <summary>
        /// Unlike upload, faces are neither sorted nor merged, and no template bytes are set. Only
        /// Pin, FaceID and the other scalar fields reach the device.
        /// </summary>
        public int STD_DeleteUserFaceTemplate(List<FaceTemp> lstFaceTemplate)
        {
            int ret = 0;

            if (null != STD_Comm)
            {
                ObjFaceTemp objFaceTemplate;
                FaceTemp aDbFaceTemp;
                List<ObjFaceTemp> lstObjFaceTemplate = new List<ObjFaceTemp>();
                for (int i = 0; i < lstFaceTemplate.Count; i++)
                {
                    aDbFaceTemp = lstFaceTemplate[i];
                    objFaceTemplate = new ObjFaceTemp() ;
                    objFaceTemplate.ActiveTime = aDbFaceTemp.ActiveTime;
                    objFaceTemplate.FaceID = aDbFaceTemp.FaceId;
                    objFaceTemplate.Pin = aDbFaceTemp.Pin.ToString();
                    objFaceTemplate.Reserved = aDbFaceTemp.Reserve;
                    objFaceTemplate.Size = aDbFaceTemp.Size;
                    objFaceTemplate.Valid = aDbFaceTemp.Valid;
                    objFaceTemplate.VfCount= aDbFaceTemp.VFCOUNT;
                    lstObjFaceTemplate.Add(objFaceTemplate);
                }
                ret = STD_Comm.DeleteUserFaceTemplate(lstObjFaceTemplate);
                return ret;
            }
            else
                return ErrNotInitialized;
        }

        public int STD_ClearUserFaceTemplate()
        {
            int ret = 0;
            if (null != STD_Comm)
            {
                ret = STD_Comm.ClearFaceTemplate();
                return ret;
            }
            else
                return ErrNotInitialized;
        }
        #endregion


        #region Operation with TimeZone
        /// <summary>
        /// Turns one day's optional start and end into an eight-character HHmm pair, or a single
        /// space that callers treat as no period and later replace with eight zeros. Only hours and
        /// minutes are written; the date parts do not appear in the output.
        /// </summary>
        private  string GetTimeZoneString(DateTime? StartDate, DateTime? EndDate)
        {
            if (StartDate == null && EndDate == null)
                return " ";

            // When only one end is given, the missing end is midnight of the same day. For
            // example, an end of 18:00 with no start gives "00001800". A start of 09:00 with no
            // end gives a negative span, and that becomes blank.
            if (StartDate == null)
                StartDate = new DateTime(EndDate.Value.Year, EndDate.Value.Month, EndDate.Value.Day);
            if (EndDate == null)
                EndDate = new DateTime(StartDate.Value.Year, StartDate.Value.Month, StartDate.Value.Day);

            // Example: an equal start and end give a zero span and a blank day, and 22:00 to 06:00
            // on the same date gives -16 hours and also a blank.
            TimeSpan timespan = (TimeSpan)(EndDate - StartDate);
            // Only the Hours and Minutes components of the span are tested, not the total
            // duration. A period with no positive hours or minutes is treated as "no period" and
            // yields a single blank.
            if (timespan.Hours <= 0 && timespan.Minutes <= 0)
                return " ";

            // Each day is eight digits: start HHmm followed by end HHmm. For example, 08:00–17:30
            // gives "08001730".
            return StartDate.Value.ToString("HHmm") + EndDate.Value.ToString("HHmm");
        }

        /// <summary>
        /// For each AccTimeseg id, builds a map from device zone number to a 56-character weekly
        /// string, one entry per non-empty period slot. An optional holiday zone is added under key
        /// 0. The return value is the last zone number used, which equals the number of zones
        /// built, the built-in one included.
        /// </summary>
        private int GetSTDAloneSDKTimeZoneDic(List<AccTimeseg> lstTimeZone, out Dictionary<int, Dictionary<int, string>> DicTimeZone, bool GenerateHolidayTZ, out int HolidayTZId)
        {
            // Device time zone numbers come from one counter shared by all segments and periods.
            // They are therefore sequential, starting at 2 after the built-in zone, in the order
            // the periods are met.
            int CurrentId = 0;

            DicTimeZone = new Dictionary<int, Dictionary<int, string>>();

            Dictionary<int, string> aTimeZoneDic;
            HolidayTZId = 0;
            //Built In timezone
            aTimeZoneDic = new Dictionary<int, string>();
            // Built-in time zone 1 is open 00:00–23:59 on all seven days. Its key 1 also matches
            // an AccTimeseg whose id is 1, so that segment's periods are appended to the built-in
            // entry.
            aTimeZoneDic.Add(1, "00002359000023590000235900002359000023590000235900002359");
            CurrentId++;
            DicTimeZone.Add(1, aTimeZoneDic);


            AccTimeseg accTimeseg;
            StringBuilder sb;

            // Example: a segment with id 5 whose slots 1 and 2 have periods, followed by an empty
            // segment with id 7. This gives 1 → {1}, 5 → {2, 3} and 7 → {4}, and the method
            // returns 4.
            for (int i = 0; i < lstTimeZone.Count; i++)
            {
                accTimeseg = lstTimeZone[i];

                sb = new StringBuilder();
                sb.Append(GetTimeZoneString(accTimeseg.sunday_start1, accTimeseg.sunday_end1));
                sb.Append(GetTimeZoneString(accTimeseg.monday_start1, accTimeseg.monday_end1));
                sb.Append(GetTimeZoneString(accTimeseg.tuesday_start1, accTimeseg.tuesday_end1));
                sb.Append(GetTimeZoneString(accTimeseg.wednesday_start1, accTimeseg.wednesday_end1));
                sb.Append(GetTimeZoneString(accTimeseg.thursday_start1, accTimeseg.thursday_end1));
                sb.Append(GetTimeZoneString(accTimeseg.friday_start1, accTimeseg.friday_end1));
                sb.Append(GetTimeZoneString(accTimeseg.saturday_start1, accTimeseg.saturday_end1));

                // Trim turns a slot whose seven days are all blank into an empty string, so such a
                // slot is skipped and takes no zone number.
                if (!string.IsNullOrEmpty(sb.ToString().Trim()))
                {

                    // An earlier slot of the same segment, or the built-in zone for id 1, may
                    // already own a map. In that case the new zone is added to it rather than
                    // replacing it.
                    if (DicTimeZone.ContainsKey(accTimeseg.id))
                    {
                        aTimeZoneDic = DicTimeZone[accTimeseg.id];
                    }
                    else
                    {
                        aTimeZoneDic = new Dictionary<int, string>();
                    }
                    CurrentId++;
                    // Blank days become eight zeros, so every stored string is 7 × 8 = 56
                    // characters, running from Sunday to Saturday.
                    aTimeZoneDic.Add(CurrentId, sb.ToString().Replace(" ", "00000000"));

                    if (DicTimeZone.ContainsKey(accTimeseg.id))
                    {
                        DicTimeZone[accTimeseg.id] = aTimeZoneDic;
                    }
                    else
                        DicTimeZone.Add(accTimeseg.id, aTimeZoneDic);
                }


                // The second and third slots repeat the same steps with their own fields, each
                // taking the next number only if it has a period.
                sb = new StringBuilder();
                sb.Append(GetTimeZoneString(accTimeseg.sunday_start2, accTimeseg.sunday_end2));
                sb.Append(GetTimeZoneString(accTimeseg.monday_start2, accTimeseg.monday_end2));
                sb.Append(GetTimeZoneString(accTimeseg.tuesday_start2, accTimeseg.tuesday_end2));
                sb.Append(GetTimeZoneString(accTimeseg.wednesday_start2, accTimeseg.wednesday_end2));
                sb.Append(GetTimeZoneString(accTimeseg.thursday_start2, accTimeseg.thursday_end2));
                sb.Append(GetTimeZoneString(accTimeseg.friday_start2, accTimeseg.friday_end2));
                sb.Append(GetTimeZoneString(accTimeseg.saturday_start2, accTimeseg.saturday_end2));

                if (!string.IsNullOrEmpty(sb.ToString().Trim()))
                {

                    if (DicTimeZone.ContainsKey(accTimeseg.id))
                    {
                        aTimeZoneDic = DicTimeZone[accTimeseg.id];
                    }
                    else
                    {
                        aTimeZoneDic = new Dictionary<int, string>();
                    }
                    CurrentId++;
                    aTimeZoneDic.Add(CurrentId, sb.ToString().Replace(" ", "00000000"));

                    if (DicTimeZone.ContainsKey(accTimeseg.id))
                    {
                        DicTimeZone[accTimeseg.id] = aTimeZoneDic;
                    }
                    else
                        DicTimeZone.Add(accTimeseg.id, aTimeZoneDic);
                }

                sb = new StringBuilder();
                sb.Append(GetTimeZoneString(accTimeseg.sunday_start3, accTimeseg.sunday_end3));
                sb.Append(GetTimeZoneString(accTimeseg.monday_start3, accTimeseg.monday_end3));
                sb.Append(GetTimeZoneString(accTimeseg.tuesday_start3, accTimeseg.tuesday_end3));
                sb.Append(GetTimeZoneString(accTimeseg.wednesday_start3, accTimeseg.wednesday_end3));
                sb.Append(GetTimeZoneString(accTimeseg.thursday_start3, accTimeseg.thursday_end3));
                sb.Append(GetTimeZoneString(accTimeseg.friday_start3, accTimeseg.friday_end3));
                sb.Append(GetTimeZoneString(accTimeseg.saturday_start3, accTimeseg.saturday_end3));

                if (!string.IsNullOrEmpty(sb.ToString().Trim()))
                {

                    if (DicTimeZone.ContainsKey(accTimeseg.id))
                    {
                        aTimeZoneDic = DicTimeZone[accTimeseg.id];
                    }
                    else
                    {
                        aTimeZoneDic = new Dictionary<int, string>();
                    }
                    CurrentId++;
                    aTimeZoneDic.Add(CurrentId, sb.ToString().Replace(" ", "00000000"));

                    if (DicTimeZone.ContainsKey(accTimeseg.id))
                    {
                        DicTimeZone[accTimeseg.id] = aTimeZoneDic;
                    }
                    else
                        DicTimeZone.Add(accTimeseg.id, aTimeZoneDic);
                }

                // A segment with no usable period in any of its three slots still gets a device
                // zone, consisting of 56 zeros, so every segment id maps to something.
                if (!DicTimeZone.ContainsKey(accTimeseg.id))
                {
                    sb = new StringBuilder();
                    sb.Append("00000000");
                    sb.Append("00000000");
                    sb.Append("00000000");
                    sb.Append("00000000");
                    sb.Append("00000000");
                    sb.Append("00000000");
                    sb.Append("00000000");

                    CurrentId++;
                    aTimeZoneDic = new Dictionary<int, string>();
                    aTimeZoneDic.Add(CurrentId, sb.ToString());
                    DicTimeZone.Add(accTimeseg.id, aTimeZoneDic);
                }
            }

            if (GenerateHolidayTZ)
            {
                string aHolidayTZStr = "";
                // The list is scanned from the end, so the holiday period of the last segment that
                // has one wins.
                for (int i = lstTimeZone.Count - 1; i >= 0; i--)
                {
                    accTimeseg = lstTimeZone[i];

                    // Only the first holiday period of each segment is considered.
                    aHolidayTZStr = GetTimeZoneString(accTimeseg.holidaytype1_start1, accTimeseg.holidaytype1_end1);
                    if (!string.IsNullOrEmpty(aHolidayTZStr.Trim()))
                        break;
                }

                // When no segment has a holiday period, nothing is stored under key 0 and
                // HolidayTZId stays 0.
                if (!string.IsNullOrEmpty(aHolidayTZStr.Trim()))
                {
                    sb = new StringBuilder();
                    sb.Append(aHolidayTZStr);
                    sb.Append(aHolidayTZStr);
                    sb.Append(aHolidayTZStr);
                    sb.Append(aHolidayTZStr);
                    sb.Append(aHolidayTZStr);
                    sb.Append(aHolidayTZStr);
                    sb.Append(aHolidayTZStr);

                    CurrentId++;
                    HolidayTZId = CurrentId;
                    aTimeZoneDic = new Dictionary<int, string>();
                    aTimeZoneDic.Add(CurrentId, sb.ToString());
                    // The holiday zone is stored under key 0, with the same period repeated for
                    // all seven days. HolidayTZId reports its device number and stays 0 when no
                    // segment has a holiday period.
                    DicTimeZone.Add(0, aTimeZoneDic);
                }
            }


            return CurrentId;
        }

        /// <summary>
        /// This overload keys the strings by the segment's own TimeZone1Id, TimeZone2Id,
        /// TimeZone3Id and TimeZoneHolidayId. Ids of 0 or below are skipped. When two segments
        /// share an id, the first one seen is kept. The return value is the number of strings
        /// added.
        /// </summary>
        private int GetSTDAloneSDKTimeZoneDic(List<AccTimeseg> lstTimeZone, out Dictionary<int, string> dicTimeZone)
        {
            int CurrentId = 0;

            dicTimeZone = new Dictionary<int, string>();
            StringBuilder sb;
            AccTimeseg accTimeseg;

            for (int i = 0; i < lstTimeZone.Count; i++)
            {
                accTimeseg = lstTimeZone[i];

                // Each slot is stored under the segment's own zone id, so ids rather than a
                // counter decide the device zone numbers. A slot with no period on any day still
                // becomes 56 zeros here, whereas the other overload skips empty slots.
                if (accTimeseg.TimeZone1Id > 0)
                {
                    sb = new StringBuilder();
                    sb.Append(GetTimeZoneString(accTimeseg.sunday_start1, accTimeseg.sunday_end1));
                    sb.Append(GetTimeZoneString(accTimeseg.monday_start1, accTimeseg.monday_end1));
                    sb.Append(GetTimeZoneString(accTimeseg.tuesday_start1, accTimeseg.tuesday_end1));
                    sb.Append(GetTimeZoneString(accTimeseg.wednesday_start1, accTimeseg.wednesday_end1));
                    sb.Append(GetTimeZoneString(accTimeseg.thursday_start1, accTimeseg.thursday_end1));
                    sb.Append(GetTimeZoneString(accTimeseg.friday_start1, accTimeseg.friday_end1));
                    sb.Append(GetTimeZoneString(accTimeseg.saturday_start1, accTimeseg.saturday_end1));

                    if (!dicTimeZone.ContainsKey(accTimeseg.TimeZone1Id))
                    {
                        CurrentId++;
                        dicTimeZone.Add(accTimeseg.TimeZone1Id, sb.ToString().Replace(" ", "00000000"));
                    }
                }

                if (accTimeseg.TimeZone2Id > 0)
                {
                    sb = new StringBuilder();
                    sb.Append(GetTimeZoneString(accTimeseg.sunday_start2, accTimeseg.sunday_end2));
                    sb.Append(GetTimeZoneString(accTimeseg.monday_start2, accTimeseg.monday_end2));
                    sb.Append(GetTimeZoneString(accTimeseg.tuesday_start2, accTimeseg.tuesday_end2));
                    sb.Append(GetTimeZoneString(accTimeseg.wednesday_start2, accTimeseg.wednesday_end2));
                    sb.Append(GetTimeZoneString(accTimeseg.thursday_start2, accTimeseg.thursday_end2));
                    sb.Append(GetTimeZoneString(accTimeseg.friday_start2, accTimeseg.friday_end2));
                    sb.Append(GetTimeZoneString(accTimeseg.saturday_start2, accTimeseg.saturday_end2));


                    if (!dicTimeZone.ContainsKey(accTimeseg.TimeZone2Id))
                    {
                        CurrentId++;
                        dicTimeZone.Add(accTimeseg.TimeZone2Id, sb.ToString().Replace(" ", "00000000"));
                    }
                }

                if (accTimeseg.TimeZone3Id > 0)
                {
                    sb = new StringBuilder();
                    sb.Append(GetTimeZoneString(accTimeseg.sunday_start3, accTimeseg.sunday_end3));
                    sb.Append(GetTimeZoneString(accTimeseg.monday_start3, accTimeseg.monday_end3));
                    sb.Append(GetTimeZoneString(accTimeseg.tuesday_start3, accTimeseg.tuesday_end3));
                    sb.Append(GetTimeZoneString(accTimeseg.wednesday_start3, accTimeseg.wednesday_end3));
                    sb.Append(GetTimeZoneString(accTimeseg.thursday_start3, accTimeseg.thursday_end3));
                    sb.Append(GetTimeZoneString(accTimeseg.friday_start3, accTimeseg.friday_end3));
                    sb.Append(GetTimeZoneString(accTimeseg.saturday_start3, accTimeseg.saturday_end3));


                    if (!dicTimeZone.ContainsKey(accTimeseg.TimeZone3Id))
                    {
                        CurrentId++;
                        dicTimeZone.Add(accTimeseg.TimeZone3Id, sb.ToString().Replace(" ", "00000000"));
                    }
                }

                if (accTimeseg.TimeZoneHolidayId > 0)
                {
                    sb = new StringBuilder();
                    // The holiday string repeats one period across all seven days.
                    string aTimeZoneStr = GetTimeZoneString(accTimeseg.holidaytype1_start1, accTimeseg.holidaytype1_end1);
                    sb.Append(aTimeZoneStr);
                    sb.Append(aTimeZoneStr);
                    sb.Append(aTimeZoneStr);
                    sb.Append(aTimeZoneStr);
                    sb.Append(aTimeZoneStr);
                    sb.Append(aTimeZoneStr);
                    sb.Append(aTimeZoneStr);

                    if (!dicTimeZone.ContainsKey(accTimeseg.TimeZoneHolidayId))
                    {
                        CurrentId++;
                        dicTimeZone.Add(accTimeseg.TimeZoneHolidayId, sb.ToString().Replace(" ", "00000000"));
                    }
                }

            }

            return CurrentId;
        }





        /// <summary>
        /// Builds the id-keyed dictionary with the second GetSTDAloneSDKTimeZoneDic overload and
        /// sends it in one SetTimeZone call.
        /// </summary>
        public int STD_SetTimeZone(List<AccTimeseg> lstTimeseg, int DefaultTimesegId = 1)
        {
            int ret = 0;

            if (null != STD_Comm)
            {
                ret = 0;
                Dictionary<int, string> aTimeZoneDic;
                // The entry count returned by the builder is not used; only the dictionary is
                // sent.
                GetSTDAloneSDKTimeZoneDic(lstTimeseg, out aTimeZoneDic);

                // The keys are the segments' TimeZone ids, so those ids are the numbers stored on
                // the device, and groups and door settings have to use the same numbers.
                ret = STD_Comm.SetTimeZone(aTimeZoneDic);
                return ret;
            }
            else
                return ErrNotInitialized;
        }

        #endregion


        #region Operation with Groups
        public int STD_SetUserGroup(List<UserInfo> lstUser, Dictionary<int, int> dicMCGroupId_GroupId)
        {
            int ret = 0;

            if (null != STD_Comm)
            {
                // The users and the id map are passed to the comm object unchanged.
                ret = STD_Comm.SetUserGroup(lstUser, dicMCGroupId_GroupId);
                return ret;
            }
            else
                return ErrNotInitialized;
        }

        public int STD_SetGroup(List<Group> lstGroup)
        {
            int ret = 0;

            if (null != STD_Comm)
            {
                // Groups sent here have the same Group shape that STD_SetDoorParam and
                // STD_InitializeDeviceData build: a number, three zone ids, a holiday flag and a
                // verify mode.
                ret = STD_Comm.SetGroup(lstGroup);
                return ret;
            }
            else
                return ErrNotInitialized;
        }

        public int STD_SetUnlockGroup(List<ObjMultimCard> lstMultiGroup)
        {
            int ret = 0;

            if (null != STD_Comm)
            {
                // Unlock combinations have the ObjMultimCard shape shown in
                // STD_InitializeDeviceData: a door id, an index and five group slots, with "0" in
                // empty slots.
                ret = STD_Comm.SetUnlockGroup(lstMultiGroup);
                return ret;
            }
            else
                return ErrNotInitialized;
        }

        #endregion

        #region Operation with Holidays

        public int STD_SetHoliday(List<AccHolidays> lstHoliday)
        {
            int ret = 0;

            if (null != STD_Comm)
            {
                // Holidays are forwarded unchanged as database AccHolidays records.
                ret = STD_Comm.SetHoliday(lstHoliday);
                return ret;
            }
            else
                return ErrNotInitialized;
        }

        #endregion

        #region Event
        /// <summary>
        /// Receives every relayed real-time record while monitoring is on. STDDevServer_OnRTEvent
        /// raises it while holding the lock on this instance.
        /// </summary>
        public event DeviceRTEventHandler RTEvent;

        public bool Std_IsRTEventNull
        {
            get { return (null == RTEvent); }
        }

        /// <summary>
        /// Card swipes reach this event straight from STD_Comm_OnHIDNum, outside OnRTEvent and
        /// without taking the instance lock.
        /// </summary>
        public event DeviceRTEventHandler SwippingCard;

        /// <summary>
        /// True when at least one handler listens on SwippingCard; STD_Comm_OnHIDNum drops swipes
        /// when this is false.
        /// </summary>
        public bool IsMonitoringSwippingCard()
        {
            return (!(null == SwippingCard));
        }

        /// <summary>
        /// Private relay between the comm-event handlers and RTEvent. STD_StartMonitor attaches
        /// STDDevServer_OnRTEvent to it, and its being null is how the start and stop methods tell
        /// whether registration is active.
        /// </summary>
        private event DeviceRTEventHandler OnRTEvent;

        public List<ObjRTLogInfo> GetRTLogs(ref int errorNo)
        {
            // No list is ever returned. Records arrive through the event handlers, and only the
            // device result code is passed out.
            int ret = STD_Comm.RaiseRTEvent();
            // errorNo receives the RaiseRTEvent code, the same code STD_RaiseEvent returns
            // directly.
            errorNo = ret;
            return null;
        }
        #endregion


        /// <summary>
        /// Created when monitoring starts and set back to null when it stops.
        /// </summary>
        private List<ObjRTLogInfo> lstRTLogs;

        /// <summary>
        /// Set only after RegEvent succeeds and cleared by STD_StopMonitor; every comm-event
        /// handler returns early while it is false.
        /// </summary>
        private bool _bolMonitoring;
        public bool IsMonitoring
        {
            get { return _bolMonitoring; }
        }

        public int STD_StartMonitor()
        {
            int ret = 0;
            // All monitor state and event dispatch share the lock on this instance.
            lock (this)
            {
                // Registration happens only once. A second start while already subscribed returns
                // 0 without calling RegEvent.
                if ((null == OnRTEvent))
                {
                    // If RegEvent fails, nothing is attached and monitoring stays off, so a later
                    // call tries registration again; the failure code is returned.
                    ret = STD_Comm.RegEvent(STDDevComm.RegRTEventCode.AllEvent);
                    if (ret >= 0)
                    {
                        OnRTEvent += new DeviceRTEventHandler(STDDevServer_OnRTEvent);

                        lstRTLogs = new List<ObjRTLogInfo>();

                        _bolMonitoring = true;
                    }
                }
            }
            // ret is 0 when monitoring was already registered, because RegEvent is not called
            // again.
            return ret;
        }

        void STDDevServer_OnRTEvent(Machines sender,ObjRTLogInfo RTLog)
        {
            lock (this)
            {
                // This handler runs under the instance lock, so subscribers of RTEvent must not
                // wait on a thread that takes the same lock.
                if (null != RTEvent)
                    RTEvent(DevInfo, RTLog);
            }
        }

        /// <summary>
        /// Returns 0 in every case, and does nothing when monitoring was already off.
        /// </summary>
        public int STD_StopMonitor()
        {
            lock (this)
            {
                if (_bolMonitoring)
                {
                    if (null != OnRTEvent)
                    {
                        // Stopping also disconnects from the device, so the caller has to
                        // reconnect before doing anything else.
                        STD_Comm.Disconnect();
                        OnRTEvent -= new DeviceRTEventHandler(STDDevServer_OnRTEvent);
                    }
                    _bolMonitoring = false;
                    lstRTLogs = null;
                }
            }
            return 0;
        }

        void STD_Comm_OnHIDNum(int CardNumber)
        {
            // Swipes are reported only when SwippingCard has a listener and monitoring is on. The
            // record uses door "1", in/out "2", verify type "4" and the PC clock for its date.
            if ((null == SwippingCard) || !IsMonitoring)
                return;

            ObjRTLogInfo aCardLog = new ObjRTLogInfo();
            aCardLog.Date = DateTime.Now;
            aCardLog.DevID = DevInfo.ID;
            aCardLog.DoorID = "1";
            aCardLog.EType = EventType.CARD_SWIPE;
            aCardLog.DoorStatus = "";
            aCardLog.InOutStatus = "2";
            aCardLog.IP = STD_Comm.Device.IP;
            aCardLog.Pin = "";
            aCardLog.StatusInfo = "";
            aCardLog.VerifyType = "4";
            aCardLog.WarningStatus = "";
            // The card number is reinterpreted as unsigned, so a negative int prints as a large
            // positive value. For example, -1 becomes 4294967295.
            aCardLog.CardNo = ((UInt32)CardNumber).ToString();
            SwippingCard(DevInfo, aCardLog);
        }

        /// <summary>
        /// A lost link is reported as a NO_CONNECTION record for door 1. Like the other relayed
        /// events, it is dropped unless monitoring is on and OnRTEvent has a subscriber.
        /// </summary>
        void STD_Comm_OnDisconnected()
        {
            if ((null == OnRTEvent) || !IsMonitoring)
                return;

            ObjRTLogInfo aRTEvent = new ObjRTLogInfo();
            aRTEvent.Date = DateTime.Now;
            aRTEvent.DevID = DevInfo.ID;
            aRTEvent.DoorID = "1";
            aRTEvent.EType = EventType.NO_CONNECTION;
            aRTEvent.DoorStatus = "";
            aRTEvent.InOutStatus = "2";
            aRTEvent.IP = STD_Comm.Device.IP;
            aRTEvent.Pin = "";
            aRTEvent.StatusInfo = "";
            aRTEvent.VerifyType = "200";
            aRTEvent.WarningStatus = "";
            OnRTEvent(DevInfo, aRTEvent);
        }

        /// <summary>
        /// A restored link is reported as RESUME_CONNECTION with the same fixed fields as the
        /// disconnect record.
        /// </summary>
        void STD_Comm_OnConnected()
        {
            if ((null == OnRTEvent) || !IsMonitoring)
                return;

            ObjRTLogInfo aRTEvent = new ObjRTLogInfo();
            aRTEvent.Date = DateTime.Now;
            aRTEvent.DevID = DevInfo.ID;
            aRTEvent.DoorID = "1";
            aRTEvent.EType = EventType.RESUME_CONNECTION;
            aRTEvent.DoorStatus = "";
            aRTEvent.InOutStatus = "2";
            aRTEvent.IP = STD_Comm.Device.IP;
            aRTEvent.Pin = "";
            aRTEvent.StatusInfo = "";
            aRTEvent.VerifyType = "200";
            aRTEvent.WarningStatus = "";
            OnRTEvent(DevInfo, aRTEvent);
        }

        /// <summary>
        /// Example: device code 5 gives DoorStatus "1" and DOOR_OPEN_1 + 4. Codes 1, 4 and 53 give
        /// DoorStatus "2" with DOOR_CLOSE_1 + 0, + 3 and + 52. Any other code goes out as
        /// EventType.ANY with an empty DoorStatus.
        /// </summary>
        void STD_Comm_OnDoor(int eventType)
        {
            if ((null == OnRTEvent) || !IsMonitoring)
                return;

            ObjRTLogInfo aRTEvent = new ObjRTLogInfo();
            aRTEvent.Date = DateTime.Now;
            aRTEvent.DevID = DevInfo.ID;
            aRTEvent.DoorID = "1";

            switch (eventType)
            {
                case 1:
                    aRTEvent.DoorStatus = "2";
                    // The event type is offset from DOOR_CLOSE_1, or from DOOR_OPEN_1, by the
                    // device code minus 1. This requires the EventType values to sit at matching
                    // offsets, for example code 53 at +52.
                    aRTEvent.EType = (EventType)((int)EventType.DOOR_CLOSE_1 + (1 - 1));
                    break;
                case 4:
                    aRTEvent.DoorStatus = "2";
                    aRTEvent.EType = (EventType)((int)EventType.DOOR_CLOSE_1 + (4 - 1));
                    break;
                case 5:
                    aRTEvent.DoorStatus = "1";
                    aRTEvent.EType = (EventType)((int)EventType.DOOR_OPEN_1 + (5 - 1));
                    break;
                case 53:
                    aRTEvent.DoorStatus = "2";
                    aRTEvent.EType = (EventType)((int)EventType.DOOR_CLOSE_1 + (53 - 1));
                    break;
                default:
                    aRTEvent.DoorStatus = "";
                    aRTEvent.EType = EventType.ANY;
                    break;
            }


            aRTEvent.InOutStatus = "2";
            aRTEvent.IP = STD_Comm.Device.IP;
            aRTEvent.Pin = "";
            aRTEvent.StatusInfo = "";
            aRTEvent.VerifyType = "200";
            aRTEvent.WarningStatus = "";
            OnRTEvent(DevInfo, aRTEvent);
        }

        /// <summary>
        /// Alarm records carry the enroll number as Pin and WarningStatus "1", and are stamped with
        /// the PC clock rather than a device time.
        /// </summary>
        void STD_Comm_OnAlarm(int AlarmType, int EnrollNumber, int Verified)
        {
            if ((null == OnRTEvent) || !IsMonitoring)
                return;

            ObjRTLogInfo aTransAction = new ObjRTLogInfo();

            aTransAction.Date = DateTime.Now;
            aTransAction.DevID = DevInfo.ID;
            aTransAction.DoorID = "1";
            aTransAction.DoorStatus = "";
            aTransAction.InOutStatus = "2";
            aTransAction.IP = STD_Comm.Device.IP;
            aTransAction.Pin = EnrollNumber.ToString();
            aTransAction.StatusInfo = "";
            aTransAction.VerifyType = "200";
            aTransAction.WarningStatus = "1";

            // Alarm types other than 34, 55, 58 and 59 are all reported as FORCE_OPEN.
            switch (AlarmType)
            {
                case 34:
                    aTransAction.EType = EventType.ALARM_DES;
                    break;
                case 55:
                    aTransAction.EType = EventType.ALARM_TFT;
                    break;
                case 58:
                    aTransAction.EType = EventType.ALARM_LOW_BATTERY;
                    break;
                case 59:
                    aTransAction.EType = EventType.ALARM;
                    break;
                default:
                    aTransAction.EType = EventType.FORCE_OPEN;
                    break;
            }
            OnRTEvent(DevInfo, aTransAction);
        }

        /// <summary>
        /// Builds an attendance record stamped with the device's own date and time fields rather
        /// than the PC clock, and relays it through OnRTEvent.
        /// </summary>
        void STD_Comm_OnAttTransaction(string EnrollNumber, int IsInValid, int AttState,
            int VerifyMethod, int Year, int Month, int Day, int Hour, int Minute, int Second,
            int WorkCode)
        {
            if ((null == OnRTEvent) || !IsMonitoring)
                return;

            int ret = 0;
            // The extended user format (UserExtFmt > 0) is treated as the TFT indicator here,
            // separately from DevInfo.IsTFTMachine.
            bool bIsTFTMachine = (DevInfo.UserExtFmt > 0);

            ObjRTLogInfo aTransAction = new ObjRTLogInfo();

            // The DateTime constructor throws ArgumentOutOfRangeException when the device sends an
            // impossible date, for example month 0, and the exception then leaves this handler.
            DateTime aTime = new DateTime(Year, Month, Day, Hour, Minute, Second);

            aTransAction.CardNo = "";
            aTransAction.Date = aTime;
            // DevID comes from STD_Comm.Device, the same object DevInfo returns.
            aTransAction.DevID = STD_Comm.Device.ID;
            aTransAction.DoorID = "1";
            aTransAction.DoorStatus = "";
            // The attendance state is packed into two fields: the state shifted left by four, OR'd
            // with the state plus 10. For example, state 0 gives 0|10 = 10, state 1 gives 16|11 =
            // 27, and state 2 gives 32|12 = 44. From state 6 up, the "+10" part needs more than
            // four bits (6 gives 96|16 = 112), so the two fields overlap.
            aTransAction.InOutStatus = ((AttState << 4) | (AttState + 10)).ToString();
            aTransAction.IP = STD_Comm.Device.IP;
            aTransAction.Pin = EnrollNumber;
            aTransAction.StatusInfo = "";
            // Only 0, or a value whose low byte is 255, counts as a pass. For example, -1 and 255
            // both become NORMAL_OPEN. Any other value is logged as VERIFY_FAILD.
            aTransAction.EType = (IsInValid == 0 || (byte)IsInValid == 255) ? EventType.NORMAL_OPEN : EventType.VERIFY_FAILD;
            

            // Verify methods are mapped unless the device has the extended user format but is not
            // flagged as TFT. In that case the raw method number is passed through.
            if (!bIsTFTMachine || DevInfo.IsTFTMachine)
            {
                // Example: on a device that is TFT-flagged or has no extended user format, method
                // 2 becomes "4". Method 7 becomes "7" if VerifiedType defines 7, and "200"
                // otherwise.
                switch (VerifyMethod)
                {
                    case 0:
                        aTransAction.VerifyType = "3";
                        break;
                    case 1:
                        aTransAction.VerifyType = "1";
                        break;
                    case 2:
                        aTransAction.VerifyType = "4";
                        break;
                    case 15:
                        aTransAction.VerifyType = "15";
                        break;
                    default:
                        aTransAction.VerifyType = "200";
                        // An unmapped method keeps its own number only when VerifiedType defines
                        // it; otherwise it is reported as 200.
                        if (Enum.IsDefined(typeof(VerifiedType), VerifyMethod))
                            aTransAction.VerifyType = VerifyMethod.ToString();
                        break;
                }
            }
            else
            {
                // Here the raw number goes out even when it is 0, 1 or 2.
                aTransAction.VerifyType = VerifyMethod.ToString();
            }


            aTransAction.WarningStatus = "";
            OnRTEvent(DevInfo, aTransAction);
        }

        void STD_Comm_OnVerify(int UserID)
        {
            // Only verifications with UserID 0 or below are reported. Identified users are not
            // logged here, since the attendance event covers them.
            if ((null == OnRTEvent) || (UserID > 0) || !IsMonitoring)
                return;

            ObjRTLogInfo aTransAction = new ObjRTLogInfo();
            aTransAction.Date = DateTime.Now;
            aTransAction.DevID = DevInfo.ID;
            aTransAction.DoorID = "1";
            // Such events use NUMBER_OR_FP with an empty Pin and verify type "200".
            aTransAction.EType = EventType.NUMBER_OR_FP;
            aTransAction.DoorStatus = "";
            aTransAction.InOutStatus = "2";
            aTransAction.IP = STD_Comm.Device.IP;
            aTransAction.Pin = "";
            aTransAction.StatusInfo = "";
            aTransAction.VerifyType = "200";
            aTransAction.WarningStatus = "";
            OnRTEvent(DevInfo, aTransAction);
        }

        #region Other
        /// <summary>
        /// Forwards ClearKeeperData; STD_InitializeDeviceData calls the same comm method before
        /// writing its defaults.
        /// </summary>
        public int STD_ClearKeeperData()
        {
            int ret = 0;
            if (null != STD_Comm)
            {
                ret = STD_Comm.ClearKeeperData();
                return ret;
            }
            else
                return ErrNotInitialized;
        }

        /// <summary>
        /// The order matters. Time zone 1 must exist before group 1 refers to it, and group 1 must
        /// exist before the unlock combination refers to it. The method stops at the first failure,
        /// and the data already cleared stays cleared.
        /// </summary>
        public int STD_InitializeDeviceData()
        {
            int ret = 0;
            if (null == STD_Comm)
                return ErrNotInitialized;

            // If the clear fails, nothing else is written and its code is returned.
            ret = STD_Comm.ClearKeeperData();
            if (ret < 0)
                return ret;

            Dictionary<int, string> aTimeZoneDic = new Dictionary<int, string>();
            
            // This is the same all-day zone as the built-in zone 1 above.
            aTimeZoneDic.Add(1,"00002359000023590000235900002359000023590000235900002359");
            ret = STD_Comm.SetTimeZone(aTimeZoneDic);
            if (ret < 0)
                return ret;

            List<Group> lstGroup = new List<Group>();
            Group group = new Group();

            // Group 1 uses zone 1 alone, is valid on holidays and has verify mode 0.
            // STD_SetDoorParam later overwrites group 1 with the door's own zones and opening
            // type.
            group.GroupNo = 1;
            group.TimeZoneId1 = 1;
            group.TimeZoneId2 = 0;
            group.TimeZoneId3 = 0;
            group.ValidOnHoliday = 1;
            group.VerifyMode = 0;
            lstGroup.Add(group);
            
            ret = STD_Comm.SetGroup(lstGroup);
            if (ret < 0)
                return ret;

            ObjMultimCard aMultimCard;
            List<ObjMultimCard> lstMultimCard = new List<ObjMultimCard>();
            aMultimCard = new ObjMultimCard();
            // One unlock combination, index 1 on door 1, needs only group 1; the four other group
            // slots are "0".
            aMultimCard.DoorId = "1";
            aMultimCard.Group1 = "1";
            aMultimCard.Group2 = "0";
            aMultimCard.Group3 = "0";
            aMultimCard.Group4 = "0";
            aMultimCard.Group5 = "0";
            aMultimCard.Index = "1";
            lstMultimCard.Add(aMultimCard);
            ret = STD_Comm.SetUnlockGroup(lstMultimCard);
            if (ret < 0)
                return ret;
            // ret here is the non-negative result of SetUnlockGroup.
            return ret;
        }
        
        public int STD_UpdateFirmware(string FileName)
        {
            int ret = 0;
            if (null != STD_Comm)
            {
                // The file name is forwarded unchanged, and the comm object's code is returned.
                ret = STD_Comm.UpdateFirmware(FileName);
                return ret;
            }
            else
                return ErrNotInitialized;
        }

        public int STD_GetDoorState(out int StateCode)
        {
            int ret = 0;
            StateCode = 0;
            if (null != STD_Comm)
            {
                // StateCode starts at 0 so it is defined on the not-initialized path; otherwise it
                // holds what GetDoorState produced.
                ret = STD_Comm.GetDoorState(out StateCode);
                return ret;
            }
            else
                return ErrNotInitialized;
        }

        public int STD_ClearAdministrators()
        {
            int ret = 0;
            if (null != STD_Comm)
            {
                ret = STD_Comm.ClearAdministrators();
                return ret;
            }
            else
                return ErrNotInitialized;
        }

        public int STD_ShutdownDevice()
        {
            int ret = 0;
            if (null != STD_Comm)
            {
                // Shutdown calls the comm object's PowerOffDevice, which is a separate call from
                // RebootDevice.
                ret = STD_Comm.PowerOffDevice();
                return ret;
            }
            else
                return ErrNotInitialized;
        }

        public int STD_RaiseEvent()
        {
            int ret = 0;
            if (null != STD_Comm)
            {
                // This is the same RaiseRTEvent call that GetRTLogs makes, here returned directly
                // with the -999 check in front.
                ret = STD_Comm.RaiseRTEvent();
                return ret;
            }
            else
                return ErrNotInitialized;
        }
        #endregion
        #region FP operation
        /// <summary>
        /// These accessors forward to the comm object, so subscribe only after InitDevice.
        /// </summary>
        public event STD_FingerFeature FingerFeature
        {
            // Subscriptions are stored on the current comm object. InitDevice builds a new one
            // without moving them, so subscribe again after each InitDevice.
            add { STD_Comm.OnFingerFeature += value; }
            remove { STD_Comm.OnFingerFeature -= value; }
        }

        public event STD_OnEnrollFinger OnEnrollFinger
        {
            add { STD_Comm.OnEnrollFinger += value; }
            remove { STD_Comm.OnEnrollFinger -= value; }
        }

        public int STD_StartEnroll(string Pin, int FingerId, int Flag = 1)
        {
            int ret = 0;

            if (null != STD_Comm)
            {
                // Pin, FingerId and Flag, which defaults to 1, are forwarded unchanged.
                ret = STD_Comm.StartEnroll(Pin, FingerId, Flag);
                return ret;
            }
            else
                return ErrNotInitialized;
        }

        public int STD_StartIdentify()
        {
            int ret = 0;
            if (null != STD_Comm)
            {
                ret = STD_Comm.StartIdentify();
                return ret;
            }
            else
                return ErrNotInitialized;
        }

        public int STD_CancelOperation()
        {
            int ret = 0;
            if (null != STD_Comm)
            {
                ret = STD_Comm.CancelOperation();
                return ret;
            }
            else
                return ErrNotInitialized;
        }
        #endregion


        /// <summary>
        /// STD_SetDoorParam calls this on TFT terminals with the door's normal-open zone, and it
        /// can also be called on its own.
        /// </summary>
        public int STD_SetOpenTimeZone(int TZId)
        {
            int ret = 0;
            if (null != STD_Comm)
            {
                // ~DOTZ takes the time zone number as text.
                ret = STD_Comm.SetSysOption("~DOTZ",TZId.ToString());
                return ret;
            }
            else
                return ErrNotInitialized;
        }

        public int STD_SetCloseTimeZone(int TZId)
        {
            int ret = 0;
            if (null != STD_Comm)
            {
                // ~DCTZ is the close-zone counterpart of ~DOTZ, and nothing else in this class
                // writes it.
                ret = STD_Comm.SetSysOption("~DCTZ", TZId.ToString());
                return ret;
            }
            else
                return ErrNotInitialized;
        }

        public int STD_SendFile(string FileName,int EnabledTimeOut=600)
        {
            int ret = 0;
            if (null != STD_Comm)
            {
                // The timeout defaults to 600 and goes to the comm object unchanged, together with
                // the file name.
                ret = STD_Comm.SendFile(FileName,EnabledTimeOut);
                return ret;
            }
            else
                return ErrNotInitialized;
        }


        /// <summary>
        /// The single comm object behind every device call. It is null until InitDevice and is
        /// replaced, not reused, on each later InitDevice.
        /// </summary>
        private STDDevComm STD_Comm = null;
        /// <summary>
        /// Every STD_ method returns this value until InitDevice has created the comm object.
        /// </summary>
        private int ErrNotInitialized = -999;

        public string GetSDKVersion()
        {
            string version;
            // The result code of GetSDKVersion is not checked, so version is whatever the out
            // parameter received.
            STD_Comm.GetSDKVersion(out version);
            return version;
        }
    }
}
