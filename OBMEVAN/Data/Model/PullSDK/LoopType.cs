namespace OBMEVAN.Data.Model.PullSDK;

/// <summary>
/// SDK定义
/// 环回开关类型配置
/// </summary>
public enum LoopType
{
	/// <summary>
	/// Starts at 1, so the default value zero names no loop type.
	/// </summary>
	Type1 = 1,
	Type2
}
