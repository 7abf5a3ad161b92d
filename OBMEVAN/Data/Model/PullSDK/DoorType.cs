namespace OBMEVAN.Data.Model.PullSDK;

/// <summary>
/// SDK定义
/// 门(输出点)编号
/// </summary>
public enum DoorType
{
	/// <summary>
	/// 辅助输出
	/// </summary>
	AUXILIARY_TYPE = 0,
	DOOR_1 = 1,
	DOOR_2,
	DOOR_3,
	DOOR_4
}
