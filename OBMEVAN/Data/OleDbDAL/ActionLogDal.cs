/*
 * Maps the action_log table to ActionLog model objects, and every statement runs through the
 * shared DbHelperOleDb helper. Add, Update, Delete and Exists pass their values as OleDbParameter
 * arrays, while DeleteList, GetModel and GetList build values into the SQL text. Reads come back
 * as a DataSet, and GetModel turns the first row into a model through DataConvert, which is public
 * so callers can convert GetList rows the same way. No state is kept between calls, so the methods
 * can be called in any order.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.DBUtility;
namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:ActionLogDal
	/// </summary>
	public class ActionLogDal:OBMEVAN.Data.IDAL.IActionLog
	{
		public ActionLogDal()
		{}
		#region  BasicMethod

		/// <summary>
		/// 获取最大数字编号
		/// </summary>
		public int GetMaxId(){
            // Passes the id column and the action_log table to the helper, which decides how the
            // maximum is found and what an empty table returns.
            return DbHelperOleDb.GetMaxID("id", "action_log");
		}
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			// Counts the rows that match the id, and DbHelperOleDb.Exists turns that count into
			// the bool result.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from action_log");
			strSql.Append(" where id=@p_id");
		   // OleDb binds parameters by position, not by name, so each array must list its
		   // parameters in the order their placeholders appear in the SQL text.
		   OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)
			};
			parameters[0].Value = id;

			return DbHelperOleDb.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.ActionLog model)
		{
			// The id column is left out of the insert, so model.id is ignored here and the
			// database supplies that column's value.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into action_log(");
			strSql.Append("action_time,user_id,content_type_id,object_id,object_repr,action_flag,change_message)");
			strSql.Append(" values (");
			strSql.Append("@p_action_time,@p_user_id,@p_content_type_id,@p_object_id,@p_object_repr,@p_action_flag,@p_change_message)");
		   OleDbParameter[] parameters = {
					new OleDbParameter("@p_action_time", OleDbType.Date),
					new OleDbParameter("@p_user_id", OleDbType.Integer,4),
					new OleDbParameter("@p_content_type_id", OleDbType.Integer,4),
					new OleDbParameter("@p_object_id", OleDbType.Integer,4),
					new OleDbParameter("@p_object_repr", OleDbType.VarChar,50),
					new OleDbParameter("@p_action_flag", OleDbType.Integer,4),
					new OleDbParameter("@p_change_message", OleDbType.VarChar,50)};
			// Indexes 0 to 6 follow the column list above, and because binding is positional,
			// reordering either side silently puts values in the wrong columns.
			parameters[0].Value = model.action_time;
			parameters[1].Value = model.user_id;
			parameters[2].Value = model.content_type_id;
			parameters[3].Value = model.object_id;
			parameters[4].Value = model.object_repr;
			parameters[5].Value = model.action_flag;
			parameters[6].Value = model.change_message;

			// Returns the integer from ExecuteSql as it is, and Update and Delete treat that same
			// result as a count of affected rows.
			return DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.ActionLog model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update action_log set ");
			strSql.Append("action_time=@p_action_time,");
			strSql.Append("user_id=@p_user_id,");
			strSql.Append("content_type_id=@p_content_type_id,");
			strSql.Append("object_id=@p_object_id,");
			strSql.Append("object_repr=@p_object_repr,");
			strSql.Append("action_flag=@p_action_flag,");
			strSql.Append("change_message=@p_change_message");
			strSql.Append(" where id=@p_id");
		   // @p_id comes last because its placeholder sits in the where clause after all seven set
		   // placeholders, and positional binding needs that order.
		   OleDbParameter[] parameters = {
					new OleDbParameter("@p_action_time", OleDbType.Date),
					new OleDbParameter("@p_user_id", OleDbType.Integer,4),
					new OleDbParameter("@p_content_type_id", OleDbType.Integer,4),
					new OleDbParameter("@p_object_id", OleDbType.Integer,4),
					new OleDbParameter("@p_object_repr", OleDbType.VarChar,50),
					new OleDbParameter("@p_action_flag", OleDbType.Integer,4),
					new OleDbParameter("@p_change_message", OleDbType.VarChar,50),
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
			parameters[0].Value = model.action_time;
			parameters[1].Value = model.user_id;
			parameters[2].Value = model.content_type_id;
			parameters[3].Value = model.object_id;
			parameters[4].Value = model.object_repr;
			parameters[5].Value = model.action_flag;
			parameters[6].Value = model.change_message;
			parameters[7].Value = model.id;

			// Returns true only when the helper reports a positive count, so an id that matches no
			// record gives false rather than an error.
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
		/// 删除一条数据
		/// </summary>
		public bool Delete(int id)
		{
			
			// Removes at most the record with this id and returns false when ExecuteSql reports
			// zero.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from action_log ");
			strSql.Append(" where id=@p_id");
		   OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)
			};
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
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string idlist )
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from action_log ");
			System.Collections.Generic.List<string> ids=new System.Collections.Generic.List<string>();
			// A null idlist is treated as empty, and each comma-separated part is trimmed and kept
			// only if it parses as an int, so "3, x ,7" keeps 3 and 7 and drops x without an
			// error.
			foreach(string part in (idlist ?? "").Split(','))
			{
				int value;
				if(int.TryParse(part.Trim(), out value)) ids.Add(value.ToString());
			}
			// An input with no valid ids deletes nothing and returns false.
			if(ids.Count==0) return false;
			// The ids are rebuilt from the parsed ints before they are joined, so the example
			// above gives the clause where id in (3,7).
			strSql.Append(" where id in ("+string.Join(",", ids) + ")  ");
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
		/// 根据DataRow转化成ActionLog
		/// </summary>
		public OBMEVAN.Data.Model.ActionLog DataConvert(DataRow dr)
		{
			OBMEVAN.Data.Model.ActionLog model=new OBMEVAN.Data.Model.ActionLog();
			// A DBNull column gives an empty string from ToString, so that field keeps the model's
			// default value. A column missing from the row's table makes the indexer throw, so the
			// row must contain all eight columns.
			if(dr["id"]!=null && dr["id"].ToString()!="")
			{
				// int.Parse throws a FormatException when the stored text is not a valid integer.
				model.id=int.Parse(dr["id"].ToString());
			}
			if(dr["action_time"]!=null && dr["action_time"].ToString()!="")
			{
				// The date is turned into a string and parsed back, and both steps use the current
				// culture.
				model.action_time=DateTime.Parse(dr["action_time"].ToString());
			}
			if(dr["user_id"]!=null && dr["user_id"].ToString()!="")
			{
				model.user_id=int.Parse(dr["user_id"].ToString());
			}
			if(dr["content_type_id"]!=null && dr["content_type_id"].ToString()!="")
			{
				model.content_type_id=int.Parse(dr["content_type_id"].ToString());
			}
			if(dr["object_id"]!=null && dr["object_id"].ToString()!="")
			{
				model.object_id=int.Parse(dr["object_id"].ToString());
			}
			if(dr["object_repr"]!=null && dr["object_repr"].ToString()!="")
			{
				model.object_repr=dr["object_repr"].ToString();
			}
			if(dr["action_flag"]!=null && dr["action_flag"].ToString()!="")
			{
				model.action_flag=int.Parse(dr["action_flag"].ToString());
			}
			if(dr["change_message"]!=null && dr["change_message"].ToString()!="")
			{
				model.change_message=dr["change_message"].ToString();
			}
			return model;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.ActionLog GetModel(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			strSql.Append(" id,action_time,user_id,content_type_id,object_id,object_repr,action_flag,change_message ");
			strSql.Append(" from action_log ");
			// The int id is concatenated as text, so this query runs without parameters.
			strSql.Append(" where id="+id);
			DataSet ds=DbHelperOleDb.Query(strSql.ToString());
			if(ds!=null)
			{
				if(ds.Tables.Count>0)
				{
					// Only the first row is converted, and null is returned when the DataSet is
					// null or has no table or no row.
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
			strSql.Append("select id,action_time,user_id,content_type_id,object_id,object_repr,action_flag,change_message ");
			strSql.Append(" FROM action_log ");
			// strWhere is appended verbatim after where, so callers must supply a complete
			// condition. A blank string lists every row, and a null one throws on Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			// Newest entries first.
			strSql.Append(" order by action_time desc  ");
			return DbHelperOleDb.Query(strSql.ToString());
		}

		/// <summary>
		/// 初始化操作表的数据
		/// </summary>
		public void InitTable()
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from action_log");
			// Deletes every row in action_log, and the result of ExecuteSql is discarded, so the
			// caller gets no count.
			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString());
		}

		#endregion  BasicMethod
	}
}
