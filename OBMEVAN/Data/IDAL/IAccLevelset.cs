namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层AccLevelset
	/// </summary>
	public interface IAccLevelset
	{
	}
}
