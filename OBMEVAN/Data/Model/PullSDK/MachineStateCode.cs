namespace OBMEVAN.Data.Model.PullSDK;

/// <summary>
/// SDK定义
/// 机器状态码
/// </summary>
public enum MachineStateCode
{
	/// <summary>
	/// Zero is Waiting, so an unset value reads as Waiting.
	/// </summary>
	Waiting,
	RegisteringTemplate,
	MatchingTemplate,
	MenuOpened,
	Busy,
	WaitForWriteCard
}
