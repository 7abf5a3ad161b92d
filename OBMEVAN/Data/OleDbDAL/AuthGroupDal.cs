/*
 * OleDbDAL data-access class implementing IAuthGroup, created via its parameterless constructor.
 */
using OBMEVAN.Data.IDAL;
namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:AuthGroupDal
	/// </summary>
	public class AuthGroupDal:IAuthGroup
	{
		public AuthGroupDal()
		{}
	}
}
