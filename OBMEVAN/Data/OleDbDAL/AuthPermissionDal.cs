/*
 * OleDbDAL data-access class implementing IAuthPermission, created via its parameterless
 * constructor.
 */
using OBMEVAN.Data.IDAL;
namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:AuthPermissionDal
	/// </summary>
	public class AuthPermissionDal:IAuthPermission
	{
		public AuthPermissionDal()
		{}
	}
}
