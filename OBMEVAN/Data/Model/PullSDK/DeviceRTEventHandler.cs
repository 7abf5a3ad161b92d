namespace OBMEVAN.Data.Model.PullSDK;

/// <summary>
/// 设备实时事件处理模型
/// </summary>
/// <param name="sender">产生事件的设备</param>
/// <param name="RTLog">事件记录</param>
public delegate void DeviceRTEventHandler(OBMEVAN.Data.Model.Machines sender, ObjRTLogInfo RTLog);
