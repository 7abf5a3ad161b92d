/*
 * OleDbDAL data-access class implementing IAreaAdmin, created via its parameterless constructor.
 */
using OBMEVAN.Data.IDAL;
namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:AreaAdminDal
	/// </summary>
	public class AreaAdminDal:IAreaAdmin
	{
		public AreaAdminDal()
		{}
	}
}
