namespace OBMEVAN.Data.Model.PullSDK;

/// <summary>
/// SDK定义
/// 继电器输出类型参数配置
/// </summary>
public enum OutType
{
	/// <summary>
	/// Only 0 and 1 are named, and other casts give unnamed values.
	/// </summary>
	Type0,
	Type1
}
