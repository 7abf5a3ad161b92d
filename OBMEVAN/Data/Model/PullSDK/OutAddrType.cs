namespace OBMEVAN.Data.Model.PullSDK;

/// <summary>
/// SDK定义
/// 继电器地址常数值配置
/// </summary>
public enum OutAddrType
{
	/// <summary>
	/// Starts at 1, so the default zero names no relay address.
	/// </summary>
	Type1 = 1,
	Type2,
	Type3,
	Type4,
	Type5,
	Type6,
	Type7,
	Type8,
	Type9,
	Type10
}
