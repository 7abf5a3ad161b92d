/*
 * OleDbDAL data-access class implementing IAccLevelset, created via its parameterless constructor.
 */
using OBMEVAN.Data.IDAL;
namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:AccLevelsetDal
	/// </summary>
	public class AccLevelsetDal:IAccLevelset
	{
		public AccLevelsetDal()
		{}
	}
}
