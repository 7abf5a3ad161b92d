/*
 * OleDbDAL data-access class implementing IFingerVein, created via its parameterless constructor.
 */
using OBMEVAN.Data.IDAL;
namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:FingerVeinDal
	/// </summary>
	public class FingerVeinDal:IFingerVein
	{
		public FingerVeinDal()
		{}
	}
}
