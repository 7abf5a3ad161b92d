namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层AreaAdmin
	/// </summary>
	public interface IAreaAdmin
	{
	}
}
