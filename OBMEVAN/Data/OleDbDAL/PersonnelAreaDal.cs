/*
 * OleDbDAL data-access class implementing IPersonnelArea, created via its parameterless
 * constructor.
 */
using OBMEVAN.Data.IDAL;
namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:PersonnelAreaDal
	/// </summary>
	public class PersonnelAreaDal:IPersonnelArea
	{
		public PersonnelAreaDal()
		{}
	}
}
