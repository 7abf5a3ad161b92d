/*
 * Enumerates fingerprint reader type codes: values 0 through 9 count up implicitly, then 16
 * through 25 are set in hex.
 */
namespace OBMEVAN.Data.Model.PullSDK;

/// <summary>
/// SDK定义
/// 指纹读头类型配置（指纹及射频FFFF%RF）
/// </summary>
public enum FingerType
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
	Type16 = 0x10,
	Type17 = 0x11,
	Type18 = 0x12,
	Type19 = 0x13,
	Type20 = 0x14,
	Type21 = 0x15,
	Type22 = 0x16,
	Type23 = 0x17,
	Type24 = 0x18,
	Type25 = 0x19
}
