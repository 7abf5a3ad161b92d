/*
 * Maps the iclock_dstime table to the IClockDsTime model through DbHelperOleDb, with insert,
 * update, delete, lookup and list queries. Insert and update bind the eleven data columns as OleDb
 * parameters in the same order as their placeholders, and update appends the id last for its where
 * clause. DataConvert turns a result row into a model, and GetModel uses it for a single id.
 * DeleteList checks each id as an integer before building an IN list, while GetList appends the
 * caller's filter text unchanged. InitTable clears the table.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;

namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:IClockDsTime
	/// </summary>
	public class IClockDsTimeDal:IIClockDsTime
	{
		public IClockDsTimeDal()
		{}
		#region  BasicMethod
		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
			// Hands the id column and table name to the helper; the returned value is the
			// helper's.
			return DbHelperOleDb.GetMaxID("id", "iclock_dstime"); 
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from iclock_dstime");
			strSql.Append(" where id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			return DbHelperOleDb.Exists(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int  Add(OBMEVAN.Data.Model.IClockDsTime model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into iclock_dstime(");
			strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,dst_name,mode,start_time,end_time)");
			strSql.Append(" values (");
			strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_dst_name,@p_mode,@p_start_time,@p_end_time)");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_dst_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_mode", OleDbType.Integer,4),
					new OleDbParameter("@p_start_time", OleDbType.VarChar,50),
					new OleDbParameter("@p_end_time", OleDbType.VarChar,50)};
			// OleDb binds by position, so these assignments must keep the column order of the
			// insert text above.
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.status;
			parameters[7].Value = model.dst_name;
			parameters[8].Value = model.mode;
			parameters[9].Value = model.start_time;
			parameters[10].Value = model.end_time;

            // Returns the helper's result unchanged, whereas Update and Delete reduce it to a
            // bool.
            return DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.IClockDsTime model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update iclock_dstime set ");
			strSql.Append("change_operator=@p_change_operator,");
			strSql.Append("change_time=@p_change_time,");
			strSql.Append("create_operator=@p_create_operator,");
			strSql.Append("create_time=@p_create_time,");
			strSql.Append("delete_operator=@p_delete_operator,");
			strSql.Append("delete_time=@p_delete_time,");
			strSql.Append("status=@p_status,");
			strSql.Append("dst_name=@p_dst_name,");
			strSql.Append("mode=@p_mode,");
			strSql.Append("start_time=@p_start_time,");
			strSql.Append("end_time=@p_end_time");
			strSql.Append(" where id=@p_id");
			// @p_id comes last because its placeholder is last in the SQL, in the where clause;
			// reordering would bind values to the wrong columns.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_dst_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_mode", OleDbType.Integer,4),
					new OleDbParameter("@p_start_time", OleDbType.VarChar,50),
					new OleDbParameter("@p_end_time", OleDbType.VarChar,50),
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.status;
			parameters[7].Value = model.dst_name;
			parameters[8].Value = model.mode;
			parameters[9].Value = model.start_time;
			parameters[10].Value = model.end_time;
			parameters[11].Value = model.id;

			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
			// False when no row has the model's id.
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
			strSql.Append("delete from iclock_dstime ");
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
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string idlist )
		{
			// Every piece is trimmed and parsed, and any non-integer piece makes the whole call
			// return false with nothing deleted; an empty idlist splits to one empty piece and so
			// returns false.
			string[] ids = idlist.Split(',');
			for (int i = 0; i < ids.Length; i++)
			{
				int v;
				if (!int.TryParse(ids[i].Trim(), out v))
				{
					return false;
				}
				// Each piece is replaced by its parsed integer text, e.g. " 07" becomes "7", so
				// "3, 5" yields "id in (3,5)".
				ids[i] = v.ToString();
			}
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from iclock_dstime ");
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
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.IClockDsTime DataConvert(DataRow dr)
		{
			OBMEVAN.Data.Model.IClockDsTime model=new OBMEVAN.Data.Model.IClockDsTime();
            // Cells are copied only when non-null with non-empty text, so DBNull leaves the
            // model's default; a missing column makes the indexer throw.
            if (dr["id"] != null && dr["id"].ToString() != "")
			{
				model.id=int.Parse(dr["id"].ToString());
			}
			if(dr["change_operator"]!=null && dr["change_operator"].ToString()!="")
			{
				model.change_operator=dr["change_operator"].ToString();
			}
			if(dr["change_time"]!=null && dr["change_time"].ToString()!="")
			{
				// The stored value is formatted to text and parsed back, both under the current
				// culture.
				model.change_time=DateTime.Parse(dr["change_time"].ToString());
			}
			if(dr["create_operator"]!=null && dr["create_operator"].ToString()!="")
			{
				model.create_operator=dr["create_operator"].ToString();
			}
			if(dr["create_time"]!=null && dr["create_time"].ToString()!="")
			{
				model.create_time=DateTime.Parse(dr["create_time"].ToString());
			}
			if(dr["delete_operator"]!=null && dr["delete_operator"].ToString()!="")
			{
				model.delete_operator=dr["delete_operator"].ToString();
			}
			if(dr["delete_time"]!=null && dr["delete_time"].ToString()!="")
			{
				model.delete_time=DateTime.Parse(dr["delete_time"].ToString());
			}
			if(dr["status"]!=null && dr["status"].ToString()!="")
			{
				model.status=int.Parse(dr["status"].ToString());
			}
			if(dr["dst_name"]!=null && dr["dst_name"].ToString()!="")
			{
				model.dst_name=dr["dst_name"].ToString();
			}
			if(dr["mode"]!=null && dr["mode"].ToString()!="")
			{
				model.mode=int.Parse(dr["mode"].ToString());
			}
			if(dr["start_time"]!=null && dr["start_time"].ToString()!="")
			{
				// start_time and end_time are text columns (bound as VarChar in Add and Update)
				// and stay strings.
				model.start_time=dr["start_time"].ToString();
			}
			if(dr["end_time"]!=null && dr["end_time"].ToString()!="")
			{
				model.end_time=dr["end_time"].ToString();
			}
			return model;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.IClockDsTime GetModel(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,dst_name,mode,start_time,end_time ");
			strSql.Append(" from iclock_dstime ");
			// The int id is concatenated as digits here, while Exists and Delete bind it as a
			// parameter.
			strSql.Append(" where id="+id+"" );
			// Returns the first matching row converted, or null when there is no data set, table
			// or row.
			DataSet ds=DbHelperOleDb.Query(strSql.ToString());
			if(ds!=null)
			{
				if(ds.Tables.Count>0)
				{
					if(ds.Tables[0].Rows.Count > 0)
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
			strSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,dst_name,mode,start_time,end_time ");
			strSql.Append(" FROM iclock_dstime ");
			// strWhere must not be null because Trim is called on it; blank text returns all rows.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperOleDb.Query(strSql.ToString());
		}

		

		#endregion  BasicMethod

        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from iclock_dstime");
            // Deletes every row in the table; the affected count is ignored.
            var n = DbHelperOleDb.ExecuteSql(strSql.ToString());
        
        }
    }
}
