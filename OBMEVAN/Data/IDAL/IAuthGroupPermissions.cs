namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层AuthGroupPermissions
	/// </summary>
	public interface IAuthGroupPermissions
	{
	}
}
