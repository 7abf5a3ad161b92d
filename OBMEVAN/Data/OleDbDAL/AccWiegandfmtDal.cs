/*
 * Reads and writes rows of the acc_wiegandfmt table through the static DbHelperOleDb helper,
 * mapping each row to and from an AccWiegandfmt model. Inserts and updates bind every model field
 * to an OleDbParameter, and the existence checks and single delete bind the id or name, while
 * DeleteList, GetModel and GetList place values straight into the SQL text. Query results come
 * back as a DataSet, and GetModel passes its first row to DataConvert, which copies non-empty
 * columns onto a fresh model. The class holds no state of its own, so each call stands alone and
 * calls may come in any order.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using System.Data.OleDb;
namespace OBMEVAN.Data.OleDbDAL
{
	
	/// <summary>
	/// 数据访问类:AccWiegandfmt
	/// </summary>
	public class AccWiegandfmtDal:IAccWiegandfmt
	{
		public AccWiegandfmtDal()
		{}
		#region  BasicMethod

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            // Hands the key column "id" and the table name to DbHelperOleDb.GetMaxID and returns
            // whatever number it gives back; no query text is built here.
            return DbHelperOleDb.GetMaxID("id", "acc_wiegandfmt");
        }

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
            // Counts rows with the given id; the count query and its single integer parameter go
            // to DbHelperOleDb.Exists, whose boolean is returned as is.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from acc_wiegandfmt");
            strSql.Append(" where id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
            parameters[0].Value = id;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
		}
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string wiegand_name)
		{
            // Same count query keyed on wiegand_name instead of id; the name is sent as a VarChar
            // of size 50, and the match follows whatever equality the database applies to that
            // column.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from acc_wiegandfmt");
            strSql.Append(" where wiegand_name=@p_wiegand_name");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_wiegand_name", OleDbType.VarChar,50)			};
            parameters[0].Value = wiegand_name;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.AccWiegandfmt model)
		{
			// Builds one INSERT naming seventeen columns but not id, so the new row's id is not
			// taken from the model.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into acc_wiegandfmt(");
			strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,wiegand_name,wiegand_count,odd_start,odd_count,even_start,even_count,cid_start,cid_count,comp_start,comp_count)");
			strSql.Append(" values (");
			strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_wiegand_name,@p_wiegand_count,@p_odd_start,@p_odd_count,@p_even_start,@p_even_count,@p_cid_start,@p_cid_count,@p_comp_start,@p_comp_count)");
			// OleDb binds parameters by position rather than by name, so this array and the Value
			// assignments below must keep the same order as the column and placeholder lists
			// above; a new column has to be added at the same place in all of them.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_wiegand_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_wiegand_count", OleDbType.Integer,4),
					new OleDbParameter("@p_odd_start", OleDbType.Integer,4),
					new OleDbParameter("@p_odd_count", OleDbType.Integer,4),
					new OleDbParameter("@p_even_start", OleDbType.Integer,4),
					new OleDbParameter("@p_even_count", OleDbType.Integer,4),
					new OleDbParameter("@p_cid_start", OleDbType.Integer,4),
					new OleDbParameter("@p_cid_count", OleDbType.Integer,4),
					new OleDbParameter("@p_comp_start", OleDbType.Integer,4),
					new OleDbParameter("@p_comp_count", OleDbType.Integer,4)};
			// Each index fills the parameter declared at that position; a null model throws
			// NullReferenceException here, before any SQL runs.
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.status;
			parameters[7].Value = model.wiegand_name;
			parameters[8].Value = model.wiegand_count;
			parameters[9].Value = model.odd_start;
			parameters[10].Value = model.odd_count;
			parameters[11].Value = model.even_start;
			parameters[12].Value = model.even_count;
			parameters[13].Value = model.cid_start;
			parameters[14].Value = model.cid_count;
			parameters[15].Value = model.comp_start;
			parameters[16].Value = model.comp_count;

			// The result of ExecuteSql is passed back unchanged, unlike Update and Delete, which
			// turn it into a bool.
			return DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.AccWiegandfmt model)
		{
            // Overwrites every data column of the row whose id matches model.id, including the
            // create and delete audit columns, so a caller wanting to change only some fields has
            // to load the current values first, for instance with GetModel.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update acc_wiegandfmt set ");
            strSql.Append("change_operator=@p_change_operator,");
            strSql.Append("change_time=@p_change_time,");
            strSql.Append("create_operator=@p_create_operator,");
            strSql.Append("create_time=@p_create_time,");
            strSql.Append("delete_operator=@p_delete_operator,");
            strSql.Append("delete_time=@p_delete_time,");
            strSql.Append("status=@p_status,");
            strSql.Append("wiegand_name=@p_wiegand_name,");
            strSql.Append("wiegand_count=@p_wiegand_count,");
            strSql.Append("odd_start=@p_odd_start,");
            strSql.Append("odd_count=@p_odd_count,");
            strSql.Append("even_start=@p_even_start,");
            strSql.Append("even_count=@p_even_count,");
            strSql.Append("cid_start=@p_cid_start,");
            strSql.Append("cid_count=@p_cid_count,");
            strSql.Append("comp_start=@p_comp_start,");
            strSql.Append("comp_count=@p_comp_count");
            strSql.Append(" where id=@p_id");
            // The id parameter is last because @p_id is the last placeholder in the statement;
            // with positional binding, moving it to the front would feed the id into
            // change_operator.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_wiegand_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_wiegand_count", OleDbType.Integer,4),
					new OleDbParameter("@p_odd_start", OleDbType.Integer,4),
					new OleDbParameter("@p_odd_count", OleDbType.Integer,4),
					new OleDbParameter("@p_even_start", OleDbType.Integer,4),
					new OleDbParameter("@p_even_count", OleDbType.Integer,4),
					new OleDbParameter("@p_cid_start", OleDbType.Integer,4),
					new OleDbParameter("@p_cid_count", OleDbType.Integer,4),
					new OleDbParameter("@p_comp_start", OleDbType.Integer,4),
					new OleDbParameter("@p_comp_count", OleDbType.Integer,4),
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
            parameters[0].Value = model.change_operator;
            parameters[1].Value = model.change_time;
            parameters[2].Value = model.create_operator;
            parameters[3].Value = model.create_time;
            parameters[4].Value = model.delete_operator;
            parameters[5].Value = model.delete_time;
            parameters[6].Value = model.status;
            parameters[7].Value = model.wiegand_name;
            parameters[8].Value = model.wiegand_count;
            parameters[9].Value = model.odd_start;
            parameters[10].Value = model.odd_count;
            parameters[11].Value = model.even_start;
            parameters[12].Value = model.even_count;
            parameters[13].Value = model.cid_start;
            parameters[14].Value = model.cid_count;
            parameters[15].Value = model.comp_start;
            parameters[16].Value = model.comp_count;
            parameters[17].Value = model.id;

            int rowsAffected = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            // Zero affected rows means no row had that id, and this is reported as false rather
            // than as an error.
            if (rowsAffected > 0)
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
			
			// Removes the rows whose id equals the argument; true only when at least one row is
			// reported removed.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_wiegandfmt ");
			strSql.Append(" where id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

            int rowsAffected = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            if (rowsAffected > 0)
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
            // A null or empty list returns false before anything is sent to the database.
            if (string.IsNullOrEmpty(idlist))
            {
                return false;
            }
            List<string> ids = new List<string>();
            // Each comma-separated piece is trimmed and must parse as an int; one bad piece,
            // including the empty piece left by "3,,7" or a trailing comma, rejects the whole call
            // with false and nothing is deleted.
            foreach (string item in idlist.Split(','))
            {
                int value;
                if (!int.TryParse(item.Trim(), out value))
                {
                    return false;
                }
                // Numbers are rewritten from the parsed int, so " 007" becomes "7" and only digits
                // and an optional minus sign reach the SQL text.
                ids.Add(value.ToString());
            }
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_wiegandfmt ");
			// Example: " 3, 7" gives ids 3 and 7, and the statement ends with "where id in (3,7)";
			// this statement is sent without parameters.
			strSql.Append(" where id in ("+string.Join(",", ids) + ")  ");
			int rowsAffected=DbHelperOleDb.ExecuteSql(strSql.ToString());
            if (rowsAffected > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
		}

        /// <summary>
        /// 数据行转化成列
        /// </summary>
        public OBMEVAN.Data.Model.AccWiegandfmt DataConvert(DataRow dr)
        {
            // Starts from a new model, so any column that is DBNull or empty keeps the model's
            // default value instead of being assigned.
            OBMEVAN.Data.Model.AccWiegandfmt model = new OBMEVAN.Data.Model.AccWiegandfmt();
            // DBNull.Value.ToString() returns an empty string, so the second test is the one that
            // skips database nulls. Reading a column missing from the row's table throws
            // ArgumentException, so the row must carry all eighteen columns that GetModel and
            // GetList select.
            if (dr["id"] != null && dr["id"].ToString() != "")
            {
                // Numeric columns are parsed back from their string form, so int.Parse throws if
                // the text is not an integer.
                model.id = int.Parse(dr["id"].ToString());
            }
            if (dr["change_operator"] != null && dr["change_operator"].ToString() != "")
            {
                model.change_operator = dr["change_operator"].ToString();
            }
            if (dr["change_time"] != null && dr["change_time"].ToString() != "")
            {
                // Dates go through DateTime.Parse on their string form, which reads them with the
                // current culture.
                model.change_time = DateTime.Parse(dr["change_time"].ToString());
            }
            if (dr["create_operator"] != null && dr["create_operator"].ToString() != "")
            {
                model.create_operator = dr["create_operator"].ToString();
            }
            if (dr["create_time"] != null && dr["create_time"].ToString() != "")
            {
                model.create_time = DateTime.Parse(dr["create_time"].ToString());
            }
            if (dr["delete_operator"] != null && dr["delete_operator"].ToString() != "")
            {
                model.delete_operator = dr["delete_operator"].ToString();
            }
            if (dr["delete_time"] != null && dr["delete_time"].ToString() != "")
            {
                model.delete_time = DateTime.Parse(dr["delete_time"].ToString());
            }
            if (dr["status"] != null && dr["status"].ToString() != "")
            {
                model.status = int.Parse(dr["status"].ToString());
            }
            if (dr["wiegand_name"] != null && dr["wiegand_name"].ToString() != "")
            {
                model.wiegand_name = dr["wiegand_name"].ToString();
            }
            if (dr["wiegand_count"] != null && dr["wiegand_count"].ToString() != "")
            {
                model.wiegand_count = int.Parse(dr["wiegand_count"].ToString());
            }
            if (dr["odd_start"] != null && dr["odd_start"].ToString() != "")
            {
                model.odd_start = int.Parse(dr["odd_start"].ToString());
            }
            if (dr["odd_count"] != null && dr["odd_count"].ToString() != "")
            {
                model.odd_count = int.Parse(dr["odd_count"].ToString());
            }
            if (dr["even_start"] != null && dr["even_start"].ToString() != "")
            {
                model.even_start = int.Parse(dr["even_start"].ToString());
            }
            if (dr["even_count"] != null && dr["even_count"].ToString() != "")
            {
                model.even_count = int.Parse(dr["even_count"].ToString());
            }
            if (dr["cid_start"] != null && dr["cid_start"].ToString() != "")
            {
                model.cid_start = int.Parse(dr["cid_start"].ToString());
            }
            if (dr["cid_count"] != null && dr["cid_count"].ToString() != "")
            {
                model.cid_count = int.Parse(dr["cid_count"].ToString());
            }
            if (dr["comp_start"] != null && dr["comp_start"].ToString() != "")
            {
                model.comp_start = int.Parse(dr["comp_start"].ToString());
            }
            if (dr["comp_count"] != null && dr["comp_count"].ToString() != "")
            {
                model.comp_count = int.Parse(dr["comp_count"].ToString());
            }
            return model;
        }
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.AccWiegandfmt GetModel(int id)
		{
			
			// The id is concatenated into the text as an int, so it renders as a plain integer;
			// only the first row of the first table is converted, and null is returned when there
			// is no DataSet, no table or no row.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,wiegand_name,wiegand_count,odd_start,odd_count,even_start,even_count,cid_start,cid_count,comp_start,comp_count ");
			strSql.Append(" from acc_wiegandfmt ");
			strSql.Append(" where id="+id);
			DataSet ds=DbHelperOleDb.Query(strSql.ToString());
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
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
			strSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,wiegand_name,wiegand_count,odd_start,odd_count,even_start,even_count,cid_start,cid_count,comp_start,comp_count ");
			strSql.Append(" FROM acc_wiegandfmt ");
			// strWhere is appended as raw SQL after "where" and must not be null, since Trim is
			// called on it; an empty or blank string selects every row.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
            return DbHelperOleDb.Query(strSql.ToString());
		}


        /// <summary>
        /// Deletes every row of acc_wiegandfmt with no condition; the affected-row count is stored
        /// in a local and then dropped, so the caller learns nothing about how many rows went.
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_wiegandfmt");
            int rowsAffected = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }

		#endregion  BasicMethod
	}
}
