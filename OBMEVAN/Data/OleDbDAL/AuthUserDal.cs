/*
 * OleDbDAL data-access class implementing IAuthUser, created via its parameterless constructor.
 */
using OBMEVAN.Data.IDAL;
namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:AuthUserDal
	/// </summary>
	public class AuthUserDal:IAuthUser
	{
		public AuthUserDal()
		{}
	}
}
