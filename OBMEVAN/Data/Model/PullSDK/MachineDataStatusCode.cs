namespace OBMEVAN.Data.Model.PullSDK;

/// <summary>
/// SDK定义
/// 机器数据项状态码
/// </summary>
public enum MachineDataStatusCode
{
	/// <summary>
	/// Codes run 1 to 12 and then jump to 21, so 13 to 20 are unassigned.
	/// </summary>
	ManagerCount = 1,
	RegistedUserCount,
	TemplateCount,
	PasswordCount,
	OperationRecordCount,
	AttRecordCount,
	TemplateCapacity,
	UserCapacity,
	AttRecordCapacity,
	RemainTemplateCount,
	RemainUserCount,
	RemainAttRecordCount,
	FaceTemplateCount = 21,
	FaceTemplateCapacity,
	/// <summary>
	/// 指纹容量
	/// </summary>
	MAX_FP = TemplateCapacity,
	/// <summary>
	/// 指纹数
	/// </summary>
	FP = TemplateCount,
	/// <summary>
	/// 面部模板数
	/// </summary>
	FACE = FaceTemplateCount,
	/// <summary>
	/// 用户容量
	/// </summary>
	MAX_USER = UserCapacity
}
