/*
 * Declares one device session. DevInfo exposes the Machines record that InitDevice and
 * UpdateDevInfo take in, and IsConnected reports the state that Connect and Disconnect change. The
 * remaining members group into door and auxiliary control, device parameters and files, reads and
 * writes on named device data tables, and device search with real-time events, where the raw
 * GetRTLog buffer sits beside GetRTLogs, which returns parsed ObjRTLogInfo items.
 */
using System;
using System.Collections.Generic;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.Data.IDAL.PullSDK
{
	/// <summary>
	/// 设备服务: 连接、控制与设备数据表的读写
	/// 返回值: 大于等于0成功, 小于0为设备错误码
	/// </summary>
	public interface IDeviceServer
	{
		#region 设备与连接
		Machines DevInfo { get; }
		void UpdateDevInfo(Machines machine);
		bool InitDevice(Machines dev);
		bool IsConnected { get; }
		/// <summary>
		/// When the caller omits the timeout, 3000 is passed.
		/// </summary>
		int Connect(int timeout = 3000);
		int Disconnect();
		int RebootDevice();
		string GetSDKVersion();
		#endregion

		#region 门控制
		/// <summary>
		/// DoorId defaults to 0 when omitted.
		/// </summary>
		int CancelAlarm(int DoorId = 0);
		int OpenDoor(DoorType doorType, int time);
		int OpenDoor(DoorType doorType);
		int CloseDoor(DoorType doorType);
		int NormalOpenDoor(DoorType doorType, bool state);
		int CloseAuxiliary(int auxiliaryID);
		#endregion

		#region 参数与文件
		int SetDeviceParam(string itemValues);
		/// <summary>
		/// The caller supplies both the ref byte buffer and its size in bufferSize.
		/// </summary>
		int GetDeviceParam(ref byte buffer, int bufferSize, string itemValues);
		int ControlDevice(int operationID, int param1, int param2, int param3, int param4, string options);
		int SetDeviceFileData(string fileName, ref byte buffer, int bufferSize, string options);
		/// <summary>
		/// Unlike GetDeviceParam, bufferSize is passed by ref here, so the call can hand a size
		/// back to the caller.
		/// </summary>
		int GetDeviceFileData(ref byte buffer, ref int bufferSize, string fileName, string options);
		int GetOptionValue(string OptionNames, out string OptionValues);
		#endregion

		#region 数据表
		int SetDeviceData(string tableName, string data, string options);
		int GetDeviceData(ref byte buffer, int bufferSize, string tableName, string fileName, string filter, string options);
		int GetDeviceDataCount(string tableName, string filter, string options);
		int DeleteDeviceData(string tableName, string filter, string options);
		#endregion

		#region 搜索与实时事件
		int GetRTLog(ref byte buffer, int bufferSize);
		int SearchDevice(string commType, string address, ref byte buffer);
		List<ObjMachine> SearchDeviceEx(string commType, string address);
		int ModifyIPAddress(string commType, string address, string buffer);
		/// <summary>
		/// RTEvent and SwippingCard share the DeviceRTEventHandler type, so one handler method can
		/// subscribe to either.
		/// </summary>
		event DeviceRTEventHandler RTEvent;
		event DeviceRTEventHandler SwippingCard;
		bool IsMonitoringSwippingCard();
		/// <summary>
		/// Errors come back through errorNo rather than the return value, which is the list itself.
		/// </summary>
		List<ObjRTLogInfo> GetRTLogs(ref int errorNo);
		bool IsMonitoring { get; }
		#endregion
	}
}
