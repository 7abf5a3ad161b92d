namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层AuthUser
	/// </summary>
	public interface IAuthUser
	{
	}
}
