namespace OBMEVAN.Data.Model.PullSDK;

/// <summary>
/// SDK定义
/// 流控波特率
/// </summary>
public enum Baudrate
{
	/// <summary>
	/// Values run 0 to 7. The name, not the value, carries the rate.
	/// </summary>
	BR1200,
	BR2400,
	BR4800,
	BR9600,
	BR19200,
	BR38400,
	BR57600,
	BR115200
}
