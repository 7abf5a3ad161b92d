namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层PersonnelArea
	/// </summary>
	public interface IPersonnelArea
	{
	}
}
