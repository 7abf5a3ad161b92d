namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层AuthGroup
	/// </summary>
	public interface IAuthGroup
	{
	}
}
