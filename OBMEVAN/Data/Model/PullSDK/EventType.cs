namespace OBMEVAN.Data.Model.PullSDK;

/// <summary>
/// SDK定义
/// 事件类型(实时事件、出入记录与联动触发源共用的事件代码)
/// </summary>
public enum EventType
{
	NORMAL_OPEN = 0,
	NORMAL_TYPE = 1,
	CARD_SWIPE = 2,
	NUMBER_OR_FP = 3,
	VERIFY_FAILD = 4,
	UNREGISTERED_TYPE = 5,
	FORCE_OPEN = 6,
	ALARM = 7,
	ALARM_DES = 8,
	ALARM_TFT = 9,
	ALARM_LOW_BATTERY = 10,
	NO_CONNECTION = 11,
	RESUME_CONNECTION = 12,
	/// <summary>
	/// 开门事件从此起, 门事件代码减1为偏移
	/// </summary>
	DOOR_OPEN_1 = 100,
	/// <summary>
	/// 关门事件从此起, 门事件代码减1为偏移(最大偏移52)
	/// </summary>
	DOOR_CLOSE_1 = 200,
	/// <summary>
	/// 任意事件
	/// </summary>
	ANY = 255
}
