namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层AuthPermission
	/// </summary>
	public interface IAuthPermission
	{
	}
}
