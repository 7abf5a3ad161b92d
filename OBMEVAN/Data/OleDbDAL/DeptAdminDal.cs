// ********************************************************************
// 功能说明:
// DAL类

using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:DeptAdmin
	/// </summary>
	public class DeptAdminDal:IDeptAdmin
	{
		/// <summary>
		/// Holds no fields and sends each statement to DbHelperOleDb. Each deptadmin row pairs one
		/// user_id with one dept_id.
		/// </summary>
		public DeptAdminDal()
		{}

		/// <summary>
		/// 获取最大Id
		/// </summary>
		public int GetMaxId()
		{
			return DbHelperOleDb.GetMaxID("id", "deptadmin"); 
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from deptadmin");
			strSql.Append(" where id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			return DbHelperOleDb.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int  Add(OBMEVAN.Data.Model.DeptAdmin model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into deptadmin(");
			// id is not supplied. user_id and dept_id are bound in the same order as their
			// placeholders, since OLE DB matches parameters by position. The result is the
			// helper's return value, which Update treats as an affected-row count.
			strSql.Append("user_id,dept_id)");
			strSql.Append(" values (");
			strSql.Append("@p_user_id,@p_dept_id)");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_user_id", OleDbType.Integer,4),
					new OleDbParameter("@p_dept_id", OleDbType.Integer,4)};
			parameters[0].Value = model.user_id;
			parameters[1].Value = model.dept_id;

			return DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.DeptAdmin model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update deptadmin set ");
			strSql.Append("user_id=@p_user_id,");
			strSql.Append("dept_id=@p_dept_id");
			// Both columns are overwritten from the model and the row is chosen by model.id, so
			// @p_id stays last in the array to match the last placeholder.
			strSql.Append(" where id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_user_id", OleDbType.Integer,4),
					new OleDbParameter("@p_dept_id", OleDbType.Integer,4),
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
			parameters[0].Value = model.user_id;
			parameters[1].Value = model.dept_id;
			parameters[2].Value = model.id;

			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
			// False when no row has model.id.
			if (rows > 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from deptadmin ");
			strSql.Append(" where id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
			if (rows > 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}public bool DeleteByUserID(int id)
		{
			
			// Removes every row for this user, so all of its department pairings go at once; false
			// when the user had none.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from deptadmin ");
			strSql.Append(" where user_id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
			if (rows > 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}public bool DeleteByDeptID(int id)
		{
			
			// Matches on dept_id instead, clearing every user paired with the department; false
			// when there were none.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from deptadmin ");
			strSql.Append(" where dept_id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
			if (rows > 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		/// <summary>
		/// 批量删除数据1
		/// </summary>
		public bool DeleteList(string idlist )
		{
			StringBuilder ids=new StringBuilder();
			// Only tokens that parse as int are kept and rejoined, so " 4,a, 9" becomes "4,9".
			// Null or all-invalid input returns false before any SQL runs.
			foreach (string item in (idlist ?? "").Split(','))
			{
				int value;
				if (int.TryParse(item.Trim(), out value))
				{
					if (ids.Length > 0)
					{
						ids.Append(",");
					}
					ids.Append(value);
				}
			}
			if (ids.Length == 0)
			{
				return false;
			}
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from deptadmin ");
			strSql.Append(" where id in ("+ids.ToString() + ")  ");
			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString());
			if (rows > 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.DeptAdmin DataConvert(System.Data.DataRow dr)
		{
			OBMEVAN.Data.Model.DeptAdmin model=new OBMEVAN.Data.Model.DeptAdmin();
			// A column is copied only when non-null and not empty, so DBNull values leave the
			// model's defaults; int.Parse throws on non-numeric text.
			if (dr["id"]!=null && dr["id"].ToString()!="")
			{
				model.id=int.Parse(dr["id"].ToString());
			}
			if (dr["user_id"]!=null && dr["user_id"].ToString()!="")
			{
				model.user_id=int.Parse(dr["user_id"].ToString());
			}
			if (dr["dept_id"]!=null && dr["dept_id"].ToString()!="")
			{
				model.dept_id=int.Parse(dr["dept_id"].ToString());
			}
			return model;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.DeptAdmin GetModel(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			strSql.Append(" id,user_id,dept_id ");
			strSql.Append(" from deptadmin ");
			// Returns only the first matching row, converted by DataConvert, or null when nothing
			// comes back.
			strSql.Append(" where id="+id);
			DataSet ds = DbHelperOleDb.Query(strSql.ToString());
			if(ds != null)
			{
				if(ds.Tables.Count > 0)
				{
					if (ds.Tables[0].Rows.Count > 0)
					{
						return DataConvert(ds.Tables[0].Rows[0]);
					}
				}
			}
			return null;
		}


		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select id,user_id,dept_id ");
			strSql.Append(" FROM deptadmin ");
			// strWhere is added as raw SQL. A blank string selects all rows, and null throws on
			// Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperOleDb.Query(strSql.ToString());
		}

        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // Empties the whole deptadmin table; the row count is discarded.
            strSql.Append("delete from deptadmin");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
    }
}
