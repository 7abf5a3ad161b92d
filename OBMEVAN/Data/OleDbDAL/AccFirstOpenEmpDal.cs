/*
 * Reads and writes rows of the acc_firstopen_emp table through the DbHelperOleDb helper. Each row
 * links an accfirstopen_id to an employee_id under its own integer id. Most commands are built
 * with a StringBuilder and take bound OleDbParameter values. The methods that accept
 * comma-separated id lists first pass them through ToIntList, which returns either a normalised
 * integer list or null, and on null the caller returns false without querying. The list overload
 * of Add alone uses DbHelperOleDbEx, opening it once before its insert loop and closing it
 * afterwards, while GetModel turns its first result row into a model through DataConvert.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using System.Collections.Generic;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:AccFirstOpenEmpDal
	/// </summary>
	public class AccFirstOpenEmpDal:IAccFirstOpenEmp
	{
        public AccFirstOpenEmpDal()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
		// Passes the key column and table name to the helper, which works out the returned value.
		return DbHelperOleDb.GetMaxID("id","acc_firstopen_emp"); 
		}
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from acc_firstopen_emp");
			strSql.Append(" where id=@p_id");
			// The query yields one count for the given id, and DbHelperOleDb.Exists turns that
			// result into the boolean.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			return DbHelperOleDb.Exists(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(List<AccFirstOpenEmp> list)
		{
            // A null or empty list never touches the database and still returns 1, the same value
            // as a fully successful batch.
            if (list != null && list.Count > 0)
            {
                // The connection is opened once for the whole batch, each ExecuteSql in the loop
                // relies on it, and both exit paths close it again.
                DbHelperOleDbEx.Open();
                for (int i = 0; i < list.Count; i++)
                {
                    AccFirstOpenEmp model = list[i];
                    StringBuilder strSql = new StringBuilder();
                    strSql.Append("insert into acc_firstopen_emp(");
                    strSql.Append("accfirstopen_id,employee_id)");
                    strSql.Append(" values (");
                    strSql.Append("@p_accfirstopen_id,@p_employee_id)");
                    OleDbParameter[] parameters = {
					    new OleDbParameter("@p_accfirstopen_id", OleDbType.Integer,4),
					    new OleDbParameter("@p_employee_id", OleDbType.Integer,4)};
                    parameters[0].Value = model.accfirstopen_id;
                    parameters[1].Value = model.employee_id;

                    // A negative result stops the batch and returns -1, and this loop does nothing
                    // to undo the rows it inserted on earlier iterations.
                    if (DbHelperOleDbEx.ExecuteSql(strSql.ToString(), parameters) < 0)
                    {
                        DbHelperOleDbEx.Close();
                        return -1;
                    }
                }
                DbHelperOleDbEx.Close();
            }
            return 1;
		}
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(AccFirstOpenEmp model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into acc_firstopen_emp(");
			strSql.Append("accfirstopen_id,employee_id)");
			strSql.Append(" values (");
			strSql.Append("@p_accfirstopen_id,@p_employee_id)");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_accfirstopen_id", OleDbType.Integer,4),
					new OleDbParameter("@p_employee_id", OleDbType.Integer,4)};
			parameters[0].Value = model.accfirstopen_id;
			parameters[1].Value = model.employee_id;

			// The helper's ExecuteSql result is returned unchanged, unlike Update and Delete,
			// which reduce it to a boolean.
			return DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(AccFirstOpenEmp model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update acc_firstopen_emp set ");
			strSql.Append("accfirstopen_id=@p_accfirstopen_id,");
			strSql.Append("employee_id=@p_employee_id");
			strSql.Append(" where id=@p_id");
			// OLE DB binds parameters by position rather than by name, so this array must follow
			// the order the placeholders appear in the SQL: accfirstopen_id, employee_id, then id.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_accfirstopen_id", OleDbType.Integer,4),
					new OleDbParameter("@p_employee_id", OleDbType.Integer,4),
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
			parameters[0].Value = model.accfirstopen_id;
			parameters[1].Value = model.employee_id;
			parameters[2].Value = model.id;

			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
			// When no row has model.id, zero rows are affected and the method returns false.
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
			strSql.Append("delete from acc_firstopen_emp ");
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
		}

        //删除用户相关的验证方式 2012-2-16
        public bool DeleteByUserID(int uid)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_firstopen_emp ");
            // Removes every link for one employee, however many rows that is, and returns false
            // only when none matched.
            strSql.Append(" where employee_id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
            parameters[0].Value = uid;

            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        //删除验证方式相关的用户 2012-2-16
        public bool DeleteByOpenID(int fid)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_firstopen_emp ");
            // Removes every employee link for one accfirstopen_id and returns false only when none
            // matched.
            strSql.Append(" where accfirstopen_id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
            parameters[0].Value = fid;

            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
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
        /// 删除验证方式相关的用户
        /// </summary>
        public bool DeleteByOpenIDAndUserList(int fid, string uidlist)
        {
            // For example, fid 4 and uidlist "7, 9" produce "accfirstopen_id=4 and employee_id in
            // (7,9)". An empty or non-numeric list returns false before any SQL is built, and fid
            // is an int, so only its digits and sign enter the text.
            string safeList = ToIntList(uidlist);
            if (safeList == null)
            {
                return false;
            }

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_firstopen_emp ");
            strSql.Append(" where accfirstopen_id=" + fid + " and  employee_id in (" + safeList + ")  ");

            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        //根据用户和验证方式删除 2012-2-16
        public bool DeleteByUserAndOpenID(int uid, int fid)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_firstopen_emp ");
            strSql.Append(" where employee_id=@p_uid and accfirstopen_id=@p_fid");
            // The positional binding means employee_id must stay first and accfirstopen_id second
            // here, matching the placeholder order in the SQL.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_uid", OleDbType.Integer,4),
                    new OleDbParameter("@p_fid", OleDbType.Integer,4)		};
            parameters[0].Value = uid;
            parameters[1].Value = fid;

            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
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
		/// 批量删除数据
		/// </summary>
		public bool Delete(string strWhere)
		{
			// A null or empty condition returns false instead of deleting every row, and any other
			// text is appended as it stands after "where".
			if (!string.IsNullOrEmpty(strWhere))
			{			
				StringBuilder strSql=new StringBuilder();
				strSql.Append("delete from acc_firstopen_emp ");
				strSql.Append(" where " + strWhere);
				int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
				if (rows > 0)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string idlist )
		{
			// For example, "12, 15" becomes "where id in (12,15)", and a list ToIntList rejects
			// returns false with no query run.
			string safeList = ToIntList(idlist);
			if (safeList == null)
			{
				return false;
			}
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_firstopen_emp ");
			strSql.Append(" where id in ("+safeList + ")  ");
			int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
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
		/// 将逗号分隔的ID列表规范为整数列表，含非整数项时返回null
		/// </summary>
		private static string ToIntList(string list)
		{
			// Split keeps empty pieces, so "3,,5" or a trailing comma fails TryParse and yields
			// null, as do values outside the Int32 range. Each item is trimmed and printed again,
			// so " 007,8" becomes "7,8".
			if (string.IsNullOrEmpty(list))
			{
				return null;
			}
			string[] items = list.Split(',');
			List<string> values = new List<string>();
			for (int i = 0; i < items.Length; i++)
			{
				int value;
				if (!int.TryParse(items[i].Trim(), out value))
				{
					return null;
				}
				values.Add(value.ToString());
			}
			return string.Join(",", values.ToArray());
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.AccFirstOpenEmp DataConvert(DataRow dr)
		{
			OBMEVAN.Data.Model.AccFirstOpenEmp model=new OBMEVAN.Data.Model.AccFirstOpenEmp();
			// DBNull.Value.ToString() is an empty string, so a null column is skipped and the
			// field keeps its default of 0. Text that is not an integer makes int.Parse throw a
			// FormatException.
			if (dr["id"]!=null && dr["id"].ToString()!="")
			{
				model.id=int.Parse(dr["id"].ToString());
			}
			if (dr["accfirstopen_id"]!=null && dr["accfirstopen_id"].ToString()!="")
			{
				model.accfirstopen_id=int.Parse(dr["accfirstopen_id"].ToString());
			}
			if (dr["employee_id"]!=null && dr["employee_id"].ToString()!="")
			{
				model.employee_id=int.Parse(dr["employee_id"].ToString());
			}
			return model;
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.AccFirstOpenEmp GetModel(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			strSql.Append(" id,accfirstopen_id,employee_id ");
			strSql.Append(" from acc_firstopen_emp ");
			// The id is an int, so the concatenation puts only its digits into the SQL. Only the
			// first row returned is converted, and null comes back when there is none.
			strSql.Append(" where id="+id+"" );
			DataSet ds=DbHelperOleDb.Query(strSql.ToString());
			if(ds!=null)
			{
				if(ds.Tables.Count>0)
				{
					if(ds.Tables[0].Rows.Count>0)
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
			strSql.Append("select id,accfirstopen_id,employee_id ");
			strSql.Append(" FROM acc_firstopen_emp ");
			// Trim is called on strWhere, so it must not be null, and a blank string lists the
			// whole table.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperOleDb.Query(strSql.ToString());
		}

		public void InitTable()
		{
			StringBuilder strSql = new StringBuilder();
			// Deletes every row of the table, and the affected-row count is discarded.
			strSql.Append("delete from acc_firstopen_emp");
			int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
		}
		#endregion  BasicMethod
	}
}
