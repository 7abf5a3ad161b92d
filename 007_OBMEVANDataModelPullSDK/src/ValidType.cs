namespace OBMEVAN.Data.Model.PullSDK;

/// <summary>
/// SDK定义
/// 有效性验证控制参数
/// </summary>
public enum ValidType
{
	/// <summary>
	/// Type3 has the value 1, not 3, so the name does not give the number.
	/// </summary>
	Type1,
	Type3
}
