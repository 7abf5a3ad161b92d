namespace OBMEVAN.Data.Model.PullSDK;

/// <summary>
/// SDK定义
/// 假日类型配置
/// </summary>
public enum HolidayType
{
	/// <summary>
	/// Starts at 1, so the default value zero matches no member.
	/// </summary>
	Type1 = 1,
	Type2,
	Type3
}
