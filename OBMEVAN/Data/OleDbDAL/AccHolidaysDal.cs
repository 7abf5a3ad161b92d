/*
 * Reads and writes rows of the acc_holidays table through the static DbHelperOleDb helper,
 * converting rows to and from the AccHolidays model. Add, Update, Exists, Delete and DeleteList
 * bind their values through OleDbParameter arrays. Search, GetList and GetModel put their criteria
 * straight into the SQL text. DataConvert is the one place that maps a DataRow to a model;
 * GetModel uses it, and callers can apply it to the rows GetList returns. Every call uses whatever
 * connection string DbHelperOleDb holds, which OleDalPlug sets when it loads and updates when the
 * host's string changes.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using System.Data.Common;
namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:AccHolidays
	/// </summary>
	public class AccHolidaysDal:IAccHolidays
	{
		/// <summary>
		/// The class has no fields, so one instance can serve every caller; all database work goes
		/// through static helper calls.
		/// </summary>
		public AccHolidaysDal()
		{}
		#region  BasicMethod
		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int  GetMaxId()
		{
            // Asks the helper for a value derived from the id column of acc_holidays; Add uses it
            // unchanged as the id of the row it inserts.
            return DbHelperOleDb.GetMaxID("id", "acc_holidays");
		}

        /// <summary>
        /// 根据条件得到数据ID
        /// </summary>
        public int Search(string strdata)
        {
            // strdata is a raw SQL condition placed after "where", for example "holiday_name='x'".
            // An empty or whitespace-only string queries the whole table.
            StringBuilder strSql=new StringBuilder();
            strSql.Append("select id ");
            strSql.Append(" FROM acc_holidays ");
            // Trim is called on strdata directly, so a null argument throws
            // NullReferenceException; pass an empty string for no filter.
            if (strdata.Trim() != "")
            {
                strSql.Append(" where " + strdata);
            }
            object obj = DbHelperOleDb.GetSingle(strSql.ToString());
            // Both null and DBNull.Value mean no usable id, and the method returns -1 as a
            // sentinel instead of throwing.
            if (object.Equals(obj, null) || object.Equals(obj, DBNull.Value))
            {
                return -1;
            }
            else
            {
                // The value is read through its text form, so int.Parse throws FormatException if
                // that text is not an integer.
                return int.Parse(obj.ToString());
            }
        }

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string name)
		{
			// Matches holiday_name exactly through a bound parameter, so quotes in the name need
			// no escaping; DbHelperOleDb.Exists decides the result from the count(1) value.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from acc_holidays");
            strSql.Append(" where holiday_name=@p_name ");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_name", OleDbType.VarChar)};
            parameters[0].Value = name;
			return DbHelperOleDb.Exists(strSql.ToString(),parameters);
		}

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int id)
        {
            // Same count query as the name overload, keyed on the integer id column instead.
            StringBuilder strSql=new StringBuilder();
            strSql.Append("select count(1) from acc_holidays");
            strSql.Append(" where id=@p_id ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer)};
            parameters[0].Value = id;
            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }	

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.AccHolidays model)
		{
			StringBuilder strSql=new StringBuilder();
            // Any id the caller put in model is overwritten here before the insert. Afterwards the
            // caller can read the assigned id back from model.id, which holds it as text.
            model.id = this.GetMaxId().ToString();
			strSql.Append("insert into acc_holidays(");
            strSql.Append("[id],change_operator,change_time,create_operator,create_time,delete_operator,delete_time,holiday_name,holiday_type,start_date,end_date,loop_by_year,[memo],HolidayNo,HolidayTZ)");
			strSql.Append(" values (");
            strSql.Append("@p_id,@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_holiday_name,@p_holiday_type,@p_start_date,@p_end_date,@p_loop_by_year,@p_memo,@p_HolidayNo,@p_HolidayTZ)");
			// OleDbCommand binds parameters by position, not by name. The column list, the
			// placeholder list and this array must therefore stay in the same order. Inserting a
			// column in only one of them would shift every later value into the wrong column.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer),
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_holiday_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_holiday_type", OleDbType.Integer,4),
					new OleDbParameter("@p_start_date", OleDbType.Date),
					new OleDbParameter("@p_end_date", OleDbType.Date),
					new OleDbParameter("@p_loop_by_year", OleDbType.Integer,4),
					new OleDbParameter("@p_memo", OleDbType.VarChar,50),
                    new OleDbParameter("@p_HolidayNo", OleDbType.Integer,4),
                    new OleDbParameter("@p_HolidayTZ", OleDbType.Integer,4)
            };
			parameters[0].Value = model.id;
			parameters[1].Value = model.change_operator;
			parameters[2].Value = model.change_time;
			parameters[3].Value = model.create_operator;
			parameters[4].Value = model.create_time;
			parameters[5].Value = model.delete_operator;
			parameters[6].Value = model.delete_time;
			parameters[7].Value = model.holiday_name;
			parameters[8].Value = model.holiday_type;
			parameters[9].Value = model.start_date;
			parameters[10].Value = model.end_date;
			parameters[11].Value = model.loop_by_year;
			parameters[12].Value = model.memo;
            parameters[13].Value = model.HolidayNo;
            parameters[14].Value = model.HolidayTZ;
            // Returns the helper's ExecuteSql result unchanged to the caller.
            return DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(OBMEVAN.Data.Model.AccHolidays model)
        {
			// Overwrites every stored column except id and status for the row whose id equals
			// model.id, so fields left unset on the model replace the stored values.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update acc_holidays set ");
			strSql.Append("change_operator=@p_change_operator,");
			strSql.Append("change_time=@p_change_time,");
			strSql.Append("create_operator=@p_create_operator,");
			strSql.Append("create_time=@p_create_time,");
			strSql.Append("delete_operator=@p_delete_operator,");
			strSql.Append("delete_time=@p_delete_time,");
			strSql.Append("holiday_name=@p_holiday_name,");
			strSql.Append("holiday_type=@p_holiday_type,");
			strSql.Append("start_date=@p_start_date,");
			strSql.Append("end_date=@p_end_date,");
			strSql.Append("loop_by_year=@p_loop_by_year,");
			strSql.Append("[memo]=@p_memo");
            strSql.Append(",HolidayNo=@p_HolidayNo");
            strSql.Append(",HolidayTZ=@p_HolidayTZ");
            strSql.Append(" where [id]=@p_id ");
            // @p_id is last both here and in the where clause, which keeps positional binding
            // aligned; moving it in only one place would bind HolidayTZ's value as the id.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_holiday_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_holiday_type", OleDbType.Integer,4),
					new OleDbParameter("@p_start_date", OleDbType.Date),
					new OleDbParameter("@p_end_date", OleDbType.Date),
					new OleDbParameter("@p_loop_by_year", OleDbType.Integer,4),
					new OleDbParameter("@p_memo", OleDbType.VarChar,50),
                    new OleDbParameter("@p_HolidayNo", OleDbType.Integer,4),
                    new OleDbParameter("@p_HolidayTZ", OleDbType.Integer,4),
					new OleDbParameter("@p_id", OleDbType.Integer)};
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.holiday_name;
			parameters[7].Value = model.holiday_type;
			parameters[8].Value = model.start_date;
			parameters[9].Value = model.end_date;
			parameters[10].Value = model.loop_by_year;
			parameters[11].Value = model.memo;
			parameters[12].Value = model.HolidayNo;
			parameters[13].Value = model.HolidayTZ;
			// model.id is a string, so it is parsed here. A null or non-numeric id throws before
			// any SQL runs.
			parameters[14].Value = int.Parse(model.id);

			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
			// A missing id affects zero rows and gives false rather than an exception.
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
			
			// Deletes by bound id and returns false when no row had that id.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_holidays ");
			strSql.Append(" where id=@p_id ");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer)			};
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
        public bool DeleteList(string idlist)
        {
            // idlist is comma-separated. For "3, 7,12" the loop builds "where id in
            // (@p_id0,@p_id1,@p_id2)" with values 3, 7 and 12 after trimming, and each value is
            // bound rather than spliced into the text.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_holidays ");
            string[] ids = idlist.Split(',');
            OleDbParameter[] parameters = new OleDbParameter[ids.Length];
            StringBuilder placeholders = new StringBuilder();
            for (int i = 0; i < ids.Length; i++)
            {
                if (i > 0)
                {
                    placeholders.Append(",");
                }
                placeholders.Append("@p_id" + i);
                parameters[i] = new OleDbParameter("@p_id" + i, OleDbType.Integer);
                // An empty entry makes int.Parse throw before the delete runs, so nothing is
                // removed. An empty idlist or a trailing comma produces such an entry.
                parameters[i].Value = int.Parse(ids[i].Trim());
            }
            strSql.Append(" where id in (" + placeholders.ToString() + ")  ");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            // True if at least one listed row was removed, even when other ids in the list matched
            // nothing.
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


		public OBMEVAN.Data.Model.AccHolidays DataConvert(DataRow dr)
		{
			// Each column is copied only when its text is non-empty. DBNull.Value converts to an
			// empty string, so null columns leave the model's defaults in place. The string
			// indexer throws if the row lacks a column, so the row must carry all sixteen columns
			// read here, as the SELECTs in GetModel and GetList do.
			OBMEVAN.Data.Model.AccHolidays model=new OBMEVAN.Data.Model.AccHolidays();
            if (dr["id"] != null && dr["id"].ToString() != "")
            {
                model.id = dr["id"].ToString();
            }
            if (dr["change_operator"] != null && dr["change_operator"].ToString() != "")
            {
                model.change_operator = dr["change_operator"].ToString();
            }
            if (dr["change_time"] != null && dr["change_time"].ToString() != "")
            {
                // Dates round-trip through ToString and DateTime.Parse, so both steps use the
                // current culture's date format.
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
            // status is only read here; neither Add nor Update writes it.
            if (dr["status"] != null && dr["status"].ToString() != "")
            {
                model.status = int.Parse(dr["status"].ToString());
            }
            if (dr["holiday_name"] != null && dr["holiday_name"].ToString() != "")
            {
                model.holiday_name = dr["holiday_name"].ToString();
            }
            if (dr["holiday_type"] != null && dr["holiday_type"].ToString() != "")
            {
                model.holiday_type = int.Parse(dr["holiday_type"].ToString());
            }
            if (dr["start_date"] != null && dr["start_date"].ToString() != "")
            {
                model.start_date = DateTime.Parse(dr["start_date"].ToString());
            }
            if (dr["end_date"] != null && dr["end_date"].ToString() != "")
            {
                model.end_date = DateTime.Parse(dr["end_date"].ToString());
            }
            if (dr["loop_by_year"] != null && dr["loop_by_year"].ToString() != "")
            {
                model.loop_by_year = int.Parse(dr["loop_by_year"].ToString());
            }
            if (dr["memo"] != null && dr["memo"].ToString() != "")
            {
                model.memo = dr["memo"].ToString();
            }
            if (dr["HolidayNo"] != null && dr["HolidayNo"].ToString() != "")
            {
                model.HolidayNo = int.Parse(dr["HolidayNo"].ToString());
            }
            if (dr["HolidayTZ"] != null && dr["HolidayTZ"].ToString() != "")
            {
                model.HolidayTZ = int.Parse(dr["HolidayTZ"].ToString());
            }
			return model;
		}
        public OBMEVAN.Data.Model.AccHolidays GetModel(int id)
        {
			// id is an int, so concatenating it into the where clause can only add digits.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
            strSql.Append(" [id],change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,holiday_name,holiday_type,start_date,end_date,loop_by_year,[memo] ,HolidayNo,HolidayTZ");
            strSql.Append(" from acc_holidays ");
            strSql.Append(" where id=" + id + " ");
			DataSet ds= DbHelperOleDb.Query(strSql.ToString());
			// A null DataSet, one with no tables or a table with no rows all fall through to null.
			// When several rows match, only the first is converted.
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
			// strWhere is raw SQL placed after "where"; empty means every row, and null throws at
			// Trim. The columns match what DataConvert reads, so rows from this DataSet can be
			// passed to it.
			StringBuilder strSql=new StringBuilder();
            strSql.Append("select [id],change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,holiday_name,holiday_type,start_date,end_date,loop_by_year,[memo] ,HolidayNo,HolidayTZ");
			strSql.Append(" FROM acc_holidays ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperOleDb.Query(strSql.ToString());
		}


        /// <summary>
        /// 删除所有数据
        /// </summary>
        public void InitTable()
        {
            // Removes every row of acc_holidays with no condition, and the affected row count is
            // not passed back to the caller.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_holidays");

            int rows =  DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
	  #endregion  BasicMethod
	}
}
