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
	Type3,
	/// <summary>
	/// 登记的指纹(设备值1)
	/// </summary>
	EnrollData = 1,
	/// <summary>
	/// 胁迫指纹(设备值3)
	/// </summary>
	ThreatData = 3
}
