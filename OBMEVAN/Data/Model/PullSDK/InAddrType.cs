/*
 * Lists door sensor switch type codes, numbered 0 through 12 consecutively.
 */
namespace OBMEVAN.Data.Model.PullSDK;

/// <summary>
/// SDK定义
/// 门磁开关类型参数
/// </summary>
public enum InAddrType
{
	Type0,
	Type1,
	Type2,
	Type3,
	Type4,
	Type5,
	Type6,
	Type7,
	Type8,
	Type9,
	Type10,
	Type11,
	Type12
}
