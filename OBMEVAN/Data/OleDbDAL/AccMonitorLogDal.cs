/*
 * Reads and writes rows of the acc_monitor_log table through the shared DbHelperOleDb helper,
 * mapping each row to and from an AccMonitorLog model. Each method builds its SQL text in a
 * StringBuilder. It passes that text to a single DbHelperOleDb call, with an OleDbParameter array
 * where values are bound, and turns the result into a bool, a count, a model or a DataSet. Reads
 * go through GetModel or GetList, and DataConvert is where a DataRow becomes a model, so its
 * column names must stay in step with their select lists. The class holds no fields, so its
 * methods need no particular call order.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.Utils;
namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:AccMonitorLogDal
	/// </summary>
	public class AccMonitorLogDal:OBMEVAN.Data.IDAL.IAccMonitorLog
	{
		public AccMonitorLogDal()
		{}
        #region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
		// Hands the key column and table name to DbHelperOleDb.GetMaxID; what comes back for an
		// empty table is decided by that helper, not here.
		return OBMEVAN.Data.DBUtility.DbHelperOleDb.GetMaxID("id", "acc_monitor_log"); 
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			// Builds a count query on the key, and DbHelperOleDb.Exists turns that query's result
			// into the bool.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from acc_monitor_log");
			strSql.Append(" where id=@p_id");
			// OleDb binds parameters in the order they appear in the command text rather than by
			// name, so in every array in this class the entry order must match the placeholder
			// order.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			return DbHelperOleDb.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.AccMonitorLog model)
		{
			StringBuilder strSql=new StringBuilder();
            strSql.Append("insert into acc_monitor_log(");
            // Twenty-one columns are written and id is not among them. This list, the placeholders
            // in the VALUES clause and the parameter array below must correspond entry for entry.
            strSql.Append("[change_operator],[change_time],[create_operator],[create_time],[delete_operator],[delete_time],[status],[log_tag],[time],[pin],[card_no],[device_id],[device_sn],[device_name],[verified],[state],event_type,description,event_point_type,event_point_id,event_point_name)");
            strSql.Append(" values (");
            strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_log_tag,@p_time,@p_pin,@p_card_no,@p_device_id,@p_device_sn,@p_device_name,@p_verified,@p_state,@p_event_type,@p_description,@p_event_point_type,@p_event_point_id,@p_event_point_name)");
            // Entry i binds to the i-th placeholder above, so inserting or removing a column means
            // changing the column list, the VALUES list, this array and the assignments below
            // together.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_log_tag", OleDbType.Integer,4),
					new OleDbParameter("@p_time", OleDbType.Date),
					new OleDbParameter("@p_pin", OleDbType.VarChar,50),
					new OleDbParameter("@p_card_no", OleDbType.VarChar,50),
					new OleDbParameter("@p_device_id", OleDbType.Integer,4),
					new OleDbParameter("@p_device_sn", OleDbType.VarChar,50),
					new OleDbParameter("@p_device_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_verified", OleDbType.Integer,4),
					new OleDbParameter("@p_state", OleDbType.VarChar,50),
					new OleDbParameter("@p_event_type", OleDbType.VarChar,50),
					new OleDbParameter("@description", OleDbType.VarChar),
					new OleDbParameter("@p_event_point_type", OleDbType.Integer,4),
					new OleDbParameter("@p_event_point_id", OleDbType.Integer,4),
					new OleDbParameter("@p_event_point_name", OleDbType.VarChar,50)};
			// Each index must name the same column as that position in the array and the VALUES
			// list; for example, index 8 is the event time and index 11 the device id.
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.status;
			parameters[7].Value = model.log_tag;
			parameters[8].Value = model.time;
			parameters[9].Value = model.pin;
			parameters[10].Value = model.card_no;
			parameters[11].Value = model.device_id;
			parameters[12].Value = model.device_sn;
			parameters[13].Value = model.device_name;
			parameters[14].Value = model.verified;
			parameters[15].Value = model.state;
			parameters[16].Value = model.event_type;
			parameters[17].Value = model.description;
			parameters[18].Value = model.event_point_type;
			parameters[19].Value = model.event_point_id;
			parameters[20].Value = model.event_point_name;


            // Returns the value of DbHelperOleDb.ExecuteSql, the same result that Update and
            // Delete compare against zero to decide success.
            return DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.AccMonitorLog model)
		{
			StringBuilder strSql=new StringBuilder();
			// Every column except id is overwritten from the model. A caller that wants to change
			// only a few fields should start from a fully loaded model, such as one from GetModel,
			// or stored values are replaced by whatever the model holds.
			strSql.Append("update acc_monitor_log set ");
			strSql.Append("change_operator=@p_change_operator,");
			strSql.Append("change_time=@p_change_time,");
			strSql.Append("create_operator=@p_create_operator,");
			strSql.Append("create_time=@p_create_time,");
			strSql.Append("delete_operator=@p_delete_operator,");
			strSql.Append("delete_time=@p_delete_time,");
			strSql.Append("status=@p_status,");
			strSql.Append("log_tag=@p_log_tag,");
			strSql.Append("time=@p_time,");
			strSql.Append("pin=@p_pin,");
			strSql.Append("card_no=@p_card_no,");
			strSql.Append("device_id=@p_device_id,");
			strSql.Append("device_sn=@p_device_sn,");
			strSql.Append("device_name=@p_device_name,");
			strSql.Append("verified=@p_verified,");
			strSql.Append("state=@p_state,");
			strSql.Append("event_type=@p_event_type,");
			strSql.Append("description=@p_description,");
            strSql.Append("event_point_type=@p_event_point_type,");
            strSql.Append("event_point_id=@p_event_point_id,");
            strSql.Append("event_point_name=@p_event_point_name");
			// The key placeholder comes last in the statement, so its parameter must be the last
			// array entry, index 21, after all the SET values.
			strSql.Append(" where id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_log_tag", OleDbType.Integer,4),
					new OleDbParameter("@p_time", OleDbType.Date),
					new OleDbParameter("@p_pin", OleDbType.VarChar,50),
					new OleDbParameter("@p_card_no", OleDbType.VarChar,50),
					new OleDbParameter("@p_device_id", OleDbType.Integer,4),
					new OleDbParameter("@p_device_sn", OleDbType.VarChar,50),
					new OleDbParameter("@p_device_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_verified", OleDbType.Integer,4),
					new OleDbParameter("@p_state", OleDbType.VarChar,50),
					new OleDbParameter("@p_event_type", OleDbType.VarChar,50),
					new OleDbParameter("@p_description", OleDbType.VarChar),
					new OleDbParameter("@p_event_point_type", OleDbType.Integer,4),
                    new OleDbParameter("@p_event_point_id", OleDbType.Integer,4),
                    new OleDbParameter("@p_event_point_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.status;
			parameters[7].Value = model.log_tag;
			parameters[8].Value = model.time;
			parameters[9].Value = model.pin;
			parameters[10].Value = model.card_no;
			parameters[11].Value = model.device_id;
			parameters[12].Value = model.device_sn;
			parameters[13].Value = model.device_name;
            parameters[14].Value = model.verified;
			parameters[15].Value = model.state;
            parameters[16].Value = model.event_type;
            parameters[17].Value = model.description;
            parameters[18].Value = model.event_point_type;
            parameters[19].Value = model.event_point_id;
            parameters[20].Value = model.event_point_name;
			parameters[21].Value = model.id;

			// Zero affected rows, for example when no row has that id, gives false rather than an
			// exception.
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
			
			StringBuilder strSql=new StringBuilder();
			// Removes at most the one row with the given key; the result is true only when a row
			// was actually deleted.
			strSql.Append("delete from acc_monitor_log ");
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
        /// 删除所有数据
        /// </summary>
        public bool DeleteAll()
        {
            StringBuilder strSql = new StringBuilder();
            // No WHERE clause and no parameters, so every row is removed.
            strSql.Append("delete from acc_monitor_log");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
            // On a table that is already empty the count is 0, so this returns false even though
            // the statement ran.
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
			strSql.Append("delete from acc_monitor_log ");
			// Empty entries are dropped. For example, "3, 7,,9" yields "3", " 7" and "9", and each
			// is trimmed before parsing.
			string[] ids = idlist.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			OleDbParameter[] parameters = new OleDbParameter[ids.Length];
			StringBuilder placeholders = new StringBuilder();
			for (int i = 0; i < ids.Length; i++)
			{
				// Each id gets its own numbered parameter (@p_id0, @p_id1, ...), which keeps names
				// distinct while binding still follows position.
				string name = "@p_id" + i;
				// A comma goes before every name except the first, giving "@p_id0,@p_id1,@p_id2"
				// for three ids.
				if (i > 0)
				{
					placeholders.Append(",");
				}
				placeholders.Append(name);
				parameters[i] = new OleDbParameter(name, OleDbType.Integer, 4);
				// An entry that is not a whole number makes int.Parse throw a FormatException
				// here, before any SQL is sent.
				parameters[i].Value = int.Parse(ids[i].Trim());
			}
			// With the example above, the statement becomes "delete from acc_monitor_log where id
			// in (@p_id0,@p_id1,@p_id2)".
			strSql.Append(" where id in (" + placeholders.ToString() + ")  ");
			// True when at least one listed id matched a row; ids with no row are simply not
			// counted.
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
		/// 根据条件做删除操作
		/// </summary>
		public int Delete(string where)
		{
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_monitor_log ");
            // A null, empty or whitespace-only condition leaves the statement without a WHERE
            // clause, so all rows are deleted. Any other text is appended as raw SQL.
            if ((where !=null) && (where.Trim() != ""))
            {
                strSql.Append(" where " + where);
            }
            // Unlike the other delete methods, this returns the count itself, so callers can tell
            // how many rows went.
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
            return rows;
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.AccMonitorLog DataConvert(DataRow dr)
		{
			// A column whose cell is DBNull leaves the model field at its default, because
			// DBNull.ToString() returns an empty string. Every column named below must exist in
			// the row's table, since the DataRow indexer throws for an unknown column name.
			OBMEVAN.Data.Model.AccMonitorLog model=new OBMEVAN.Data.Model.AccMonitorLog();
            if ((dr["id"] != null) && (dr["id"].ToString() != ""))
			{
				// The key is parsed from its string form, so a value such as 42 goes through "42"
				// before becoming the int 42.
				model.id= int.Parse(dr["id"].ToString());
			}
            if ((dr["change_operator"] != null) && (dr["change_operator"].ToString() != ""))
			{
				model.change_operator=dr["change_operator"].ToString();
			}
            if ((dr["description"] != null) && (dr["description"].ToString() != ""))
            {
                model.description = dr["description"].ToString();
            }
            if ((dr["change_time"] != null) && (dr["change_time"].ToString() != ""))
			{
                // Dates are converted by parsing their string form with DateTime.Parse, which
                // relies on the current culture reading back the format that ToString produced.
                model.change_time = DateTime.Parse(dr["change_time"].ToString());
			}
            if ((dr["create_operator"] != null) && (dr["create_operator"].ToString() != ""))
			{
				model.create_operator=dr["create_operator"].ToString();
			}
            if ((dr["create_time"] != null) && (dr["create_time"].ToString() != ""))
			{
                model.create_time = DateTime.Parse(dr["create_time"].ToString());
			}
            if ((dr["delete_operator"] != null) && (dr["delete_operator"].ToString() != ""))
			{
				model.delete_operator=dr["delete_operator"].ToString();
			}
            if ((dr["delete_time"] != null) && (dr["delete_time"].ToString() != ""))
			{
                model.delete_time = DateTime.Parse(dr["delete_time"].ToString());
			}
            if ((dr["status"] != null) && (dr["status"].ToString() != ""))
			{
				// Numeric columns are read through ToString and int.Parse, so any stored value
				// that is not a whole number within int range throws.
				model.status= int.Parse(dr["status"].ToString());
			}
            if ((dr["log_tag"] != null) && (dr["log_tag"].ToString() != ""))
			{
				model.log_tag= int.Parse(dr["log_tag"].ToString());
			}
            if ((dr["time"] != null) && (dr["time"].ToString() != ""))
			{
                model.time = DateTime.Parse(dr["time"].ToString());
			}
            if ((dr["pin"] != null) && (dr["pin"].ToString() != ""))
			{
				model.pin=dr["pin"].ToString();
			}
            if ((dr["card_no"] != null) && (dr["card_no"].ToString() != ""))
			{
				model.card_no=dr["card_no"].ToString();
			}
            if ((dr["device_id"] != null) && (dr["device_id"].ToString() != ""))
			{
				model.device_id= int.Parse(dr["device_id"].ToString());
			}
            if ((dr["device_sn"] != null) && (dr["device_sn"].ToString() != ""))
			{
				model.device_sn=dr["device_sn"].ToString();
			}
            if ((dr["device_name"] != null) && (dr["device_name"].ToString() != ""))
			{
				model.device_name=dr["device_name"].ToString();
			}
            if ((dr["verified"] != null) && (dr["verified"].ToString() != ""))
			{
                model.verified = int.Parse(dr["verified"].ToString());
			}
            if ((dr["state"] != null) && (dr["state"].ToString() != ""))
            {
                // State is parsed as an integer here, so a stored value that is not a whole
                // number, such as "open", throws a FormatException.
                model.state = int.Parse(dr["state"].ToString());
            }
            if ((dr["event_type"] != null) && (dr["event_type"].ToString() != ""))
			{
                // Event type is read the same way as state, so it too must hold whole-number text.
                model.event_type = int.Parse(dr["event_type"].ToString());
			}
            if ((dr["event_point_type"] != null) && (dr["event_point_type"].ToString() != ""))
			{
                model.event_point_type = int.Parse(dr["event_point_type"].ToString());
			}
            if ((dr["event_point_id"] != null) && (dr["event_point_id"].ToString() != ""))
			{
                model.event_point_id = int.Parse(dr["event_point_id"].ToString());
			}
            if ((dr["event_point_name"] != null) && (dr["event_point_name"].ToString() != ""))
			{
				// A null or empty name leaves the model field unset, the same rule every string
				// column above follows.
				model.event_point_name=dr["event_point_name"].ToString();
			}
			return model;
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.AccMonitorLog GetModel(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			// The select list supplies every column DataConvert reads, and it must keep doing so.
			strSql.Append("select  ");
            strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,log_tag,time,pin,card_no,device_id,device_sn,device_name,verified,state,event_type,description,event_point_type,event_point_id,event_point_name ");
			strSql.Append(" from acc_monitor_log ");
			// The id is an int, so building it into the text can only produce a number, such as
			// "where id=42".
			strSql.Append(" where id="+id);
			DataSet ds=DbHelperOleDb.Query(strSql.ToString());
			// Each level is checked in turn, so a null DataSet, no table or no rows all fall
			// through to return null.
			if(ds != null)
			{
				if(ds.Tables.Count>0)
				{
					if(ds.Tables[0].Rows.Count > 0)
					{
						// Only the first row is converted; with a unique key there should be at
						// most one.
						return DataConvert(ds.Tables[0].Rows[0]);
					}
				}
			}
			// Null means no row was found, so callers must check for it before using the result.
			return null;
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
            strSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,log_tag,time,pin,card_no,device_id,device_sn,device_name,verified,state,event_type,description,event_point_type,event_point_id,event_point_name ");
			strSql.Append(" FROM acc_monitor_log ");
			// The condition is appended as raw SQL; an empty or blank string returns every row.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
            // Rows always come back newest time first, whatever condition was given.
            strSql.Append(" order by time desc  ");
            return DbHelperOleDb.Query(strSql.ToString());
		}

        /// <summary>
        /// 初始化表
        /// </summary>
        public void InitTable() 
        {
            // Runs the same statement as DeleteAll but discards the row count, so the caller
            // learns nothing about whether rows existed.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_monitor_log");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
		#endregion  BasicMethod
	}
}
