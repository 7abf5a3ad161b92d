namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层FingerVein
	/// </summary>
	public interface IFingerVein
	{
	}
}
