/*
 * OleDbDAL data-access class implementing IAuthGroupPermissions, created via its parameterless
 * constructor.
 */
using OBMEVAN.Data.IDAL;
namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:AuthGroupPermissionsDal
	/// </summary>
	public class AuthGroupPermissionsDal:IAuthGroupPermissions
	{
		public AuthGroupPermissionsDal()
		{}
	}
}
