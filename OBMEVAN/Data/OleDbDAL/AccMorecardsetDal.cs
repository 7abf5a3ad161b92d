/*
 * Reads and writes rows of the acc_morecardset table through the static DbHelperOleDb helper. Each
 * method builds its SQL in a StringBuilder and, where it takes input, binds OleDbParameter values
 * taken from an AccMorecardset model or an id. Writes go through ExecuteSql and reads through
 * Query, whose DataSet rows DataConvert turns back into models for GetModel. Delete also removes
 * related rows through AccMorecardGroupDal.DeleteByCmbID once the set row is gone, while
 * DeleteList and InitTable touch this table only. The class holds no state between calls, so its
 * methods need no particular call order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:AccMorecardset
	/// </summary>
	public class AccMorecardsetDal:IAccMorecardset
	{
		public AccMorecardsetDal()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
		// Passes the id column and the table name to the helper, which produces the value returned
		// here.
		return DbHelperOleDb.GetMaxID("id", "acc_morecardset"); 
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from acc_morecardset");
			strSql.Append(" where id=@p_id");
			// The single parameter is bound to the @p_id placeholder, and its value is set before
			// the query runs.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)		};
			parameters[0].Value = id;

			return DbHelperOleDb.Exists(strSql.ToString(),parameters);
		}


        /// <summary>
        /// Looks up a row by comb_name instead of id, so a caller can check whether a name is
        /// already in use before adding or renaming a set.
        /// </summary>
        public bool Exists(string name)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from acc_morecardset");
            strSql.Append(" where comb_name=@p_comb_name");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_comb_name", OleDbType.VarChar)};
            parameters[0].Value = name;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }
		/// <summary>
		/// 增加一条数据
		/// </summary>
        public int Add(OBMEVAN.Data.Model.AccMorecardset model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into acc_morecardset(");
			strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,door_id,comb_name,CombNo)");
			strSql.Append(" values (");
			strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_door_id,@p_comb_name,@p_CombNo)");
			// OLE DB binds parameters by position rather than by name, so this array must list the
			// parameters in the same order as the placeholders in the values clause above.
			// Swapping two entries would store values in the wrong columns.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_door_id", OleDbType.Integer,4),
					new OleDbParameter("@p_comb_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_CombNo", OleDbType.Integer,4)};
			// The id column is not written here; the row's id is set by the database, not by the
			// model.
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.status;
			parameters[7].Value = model.door_id;
			parameters[8].Value = model.comb_name;
			parameters[9].Value = model.CombNo;

            // Returns whatever ExecuteSql returns, which Update and Delete treat as a count of
            // affected rows; it is not the new row's id.
            return DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
        public bool Update(OBMEVAN.Data.Model.AccMorecardset model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update acc_morecardset set ");
			strSql.Append("change_operator=@p_change_operator,");
			strSql.Append("change_time=@p_change_time,");
			strSql.Append("create_operator=@p_create_operator,");
			strSql.Append("create_time=@p_create_time,");
			strSql.Append("delete_operator=@p_delete_operator,");
			strSql.Append("delete_time=@p_delete_time,");
			strSql.Append("status=@p_status,");
			strSql.Append("door_id=@p_door_id,");
			strSql.Append("comb_name=@p_comb_name");
			strSql.Append(",CombNo=@p_CombNo");
			strSql.Append(" where id=@p_id");
			// @p_id comes last because its placeholder is last in the SQL, after the ten SET
			// columns, and positional binding requires that order.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_door_id", OleDbType.Integer,4),
					new OleDbParameter("@p_comb_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_CombNo", OleDbType.Integer,4),
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.status;
			parameters[7].Value = model.door_id;
			parameters[8].Value = model.comb_name;
			parameters[9].Value = model.CombNo;
			parameters[10].Value = model.id;

            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
			// A row count of zero, for example for an id that does not exist, yields false rather
			// than an exception.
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
			strSql.Append("delete from acc_morecardset ");
			strSql.Append(" where id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
			if (rows > 0)
			{
               // Child rows are removed only after the parent row was actually deleted, so a
               // missing id leaves the group table unchanged.
               AccMorecardGroupDal cmg = new AccMorecardGroupDal();
               cmg.DeleteByCmbID(id);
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
			List<string> safeIds = new List<string>();
			// Every item must parse as an int, so the SQL holds only digits and commas. For
			// example, "3, x,7" keeps 3 and 7 and builds "id in (3,7)". A null input is treated as
			// an empty string.
			foreach (string item in (idlist ?? "").Split(','))
			{
				int value;
				if (int.TryParse(item.Trim(), out value))
				{
					safeIds.Add(value.ToString());
				}
			}
			// If nothing parsed, as with "" or "abc", no query is sent and the method returns
			// false.
			if (safeIds.Count == 0)
			{
				return false;
			}
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_morecardset ");
			strSql.Append(" where id in ("+string.Join(",", safeIds.ToArray()) + ")  ");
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
		/// 得到一个对象实体 DataRow转换为Model
		/// </summary>
        public OBMEVAN.Data.Model.AccMorecardset DataConvert(System.Data.DataRow dr)
		{
            OBMEVAN.Data.Model.AccMorecardset model = new OBMEVAN.Data.Model.AccMorecardset();
			// A database NULL arrives as DBNull, whose ToString is empty, so NULL columns leave
			// the model's default value in place. Non-empty values that do not parse as int or
			// DateTime throw.
			if (dr["id"]!=null && dr["id"].ToString()!="")
			{
				model.id=int.Parse(dr["id"].ToString());
			}
			if (dr["change_operator"]!=null && dr["change_operator"].ToString()!="")
			{
				model.change_operator=dr["change_operator"].ToString();
			}
			if (dr["change_time"]!=null && dr["change_time"].ToString()!="")
			{
				model.change_time=DateTime.Parse(dr["change_time"].ToString());
			}
			if (dr["create_operator"]!=null && dr["create_operator"].ToString()!="")
			{
				model.create_operator=dr["create_operator"].ToString();
			}
			if (dr["create_time"]!=null && dr["create_time"].ToString()!="")
			{
				model.create_time=DateTime.Parse(dr["create_time"].ToString());
			}
			if (dr["delete_operator"]!=null && dr["delete_operator"].ToString()!="")
			{
				model.delete_operator=dr["delete_operator"].ToString();
			}
			if (dr["delete_time"]!=null && dr["delete_time"].ToString()!="")
			{
				model.delete_time=DateTime.Parse(dr["delete_time"].ToString());
			}
			if (dr["status"]!=null && dr["status"].ToString()!="")
			{
				model.status=int.Parse(dr["status"].ToString());
			}
			if (dr["door_id"]!=null && dr["door_id"].ToString()!="")
			{
				model.door_id=int.Parse(dr["door_id"].ToString());
			}
			if (dr["comb_name"]!=null && dr["comb_name"].ToString()!="")
			{
				model.comb_name=dr["comb_name"].ToString();
			}
			if (dr["CombNo"]!=null && dr["CombNo"].ToString()!="")
			{
				model.CombNo=int.Parse(dr["CombNo"].ToString());
			}
			return model;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
        public OBMEVAN.Data.Model.AccMorecardset GetModel(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			// The column list matches the names DataConvert reads, so adding a column means
			// changing both places.
			strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,door_id,comb_name ");
			strSql.Append(" ,CombNo ");
			strSql.Append(" from acc_morecardset ");
			// The id is an int, so concatenating it yields only a number in the SQL.
			strSql.Append(" where id="+id);
			DataSet ds = DbHelperOleDb.Query(strSql.ToString());
			// Returns null when no row has this id, so callers must check for null. Only the first
			// row of the first table is converted.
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
			strSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,door_id,comb_name ");
			strSql.Append(" ,CombNo ");
			strSql.Append(" FROM acc_morecardset ");
			// strWhere must not be null, since Trim is called on it; an empty or whitespace-only
			// string returns every row. Any other value is appended as raw SQL after "where".
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperOleDb.Query(strSql.ToString());
		}


        /// <summary>
        /// Deletes every row of acc_morecardset with no condition and leaves the group table as it
        /// is. The row count is not returned.
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_morecardset");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
		#endregion  BasicMethod
	}
}
