/*
 * Produces a single listing of access-level assignments. Each acc_levelset_emp row is joined to
 * its level's name and time-segment name, then to the employee's details in USERINFO, and the
 * result is returned as a DataSet.
 */
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:LevelDataClassDal
	/// </summary>
	public class LevelDataClassDal:ILevelDataClass
	{
		public LevelDataClassDal()
		{}
		#region  BasicMethod


		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList()
		{
			StringBuilder strSql=new StringBuilder();
			// The left joins keep every acc_levelset_emp row even when its level set, time segment
			// or USERINFO record is missing. The missing columns then come back as NULL.
			strSql.Append("select FF.*,USERINFO.Badgenumber, USERINFO.Name,USERINFO.lastname,USERINFO.Gender,USERINFO.CardNo from (");
            strSql.Append("select acc_levelset_emp.id,acc_levelset_emp.acclevelset_id,acc_levelset_emp.employee_id, EE.level_name,EE.timeseg_name FROM acc_levelset_emp ");
            strSql.Append("left join ( ");
            strSql.Append("select acc_levelset.id,acc_levelset.level_name,acc_timeseg.timeseg_name FROM acc_levelset ");
            strSql.Append("left join  acc_timeseg on acc_timeseg.id= acc_levelset.level_timeseg_id ");
            strSql.Append(" ) as EE on acc_levelset_emp.acclevelset_id=EE.id ");
            strSql.Append(" ) as FF ");
			strSql.Append("left join  USERINFO on FF.employee_id=USERINFO.USERID ");
			return DbHelperOleDb.Query(strSql.ToString());
		}

		#endregion  BasicMethod
	}
}
