namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// 设备通讯所用的SDK类型 (Machines.DevSDKType)
    /// 0..2 是库里可存的设备类型, 其他值读出时都当作 FFSDK (见 MachinesDal.DataConvert);
    /// STDPullSDK 只用来选择设备服务 (MachinesManagerPlug), 不存库
    /// </summary>
    public enum SDKType
    {
        PullSDK = 0,
        StandaloneSDK = 1,
        ZKEmotion = 2,
        FFSDK = 3,
        STDPullSDK = 4
    }
}
