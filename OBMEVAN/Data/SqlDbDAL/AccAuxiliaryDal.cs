/*
 * Maps rows of the acc_auxiliary table to AccAuxiliary model objects and back, by building SQL
 * text and passing it, with parameters where used, to DbHelperSQL. Inserts, updates and deletes
 * return the helper's result or turn its row count into a bool, while reads return DataSets and
 * DataConvert turns a single DataRow into a model for GetModel. The two batch deletes share
 * BuildInClause, which parses a comma-separated id string into numbered BigInt parameters and a
 * matching placeholder list. No state is kept between calls; each method builds its own
 * StringBuilder and parameter array.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.SqlDbDAL
{
	/// <summary>
	/// 数据访问类:AccAuxiliary
	/// </summary>
	public class AccAuxiliaryDal:IAccAuxiliary
	{
		public int GetMaxId()
		{
            // The column and table names are handed to DbHelperSQL, which computes the maximum.
            return DbHelperSQL.GetMaxID("id", "acc_auxiliary"); 
		}

        /// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int ID)
		{
			StringBuilder strSql=new StringBuilder();
			// count(1) yields the number of rows with this ID, and DbHelperSQL.Exists reduces that
			// count to a bool.
			strSql.Append("select count(1) from acc_auxiliary");
			strSql.Append(" where ID=@p_ID");
			SqlParameter[] parameters = {
					new SqlParameter("@p_ID", SqlDbType.Int,4)			};
			parameters[0].Value = ID;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.AccAuxiliary model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into acc_auxiliary(");
			// The id column is not in the insert list, so the database supplies it and Add never
			// reads model.Id.
			strSql.Append("[device_id],[aux_no],[printer_number],[aux_name],[aux_state])");
			strSql.Append(" values (");
			strSql.Append("@p_device_id,@p_aux_no,@p_printer_number,@p_aux_name,@p_aux_state)");
			SqlParameter[] parameters = {
					new SqlParameter("@p_device_id", SqlDbType.Int,4),
					new SqlParameter("@p_aux_no", SqlDbType.Int,4),
					new SqlParameter("@p_printer_number", SqlDbType.NVarChar,50),
					new SqlParameter("@p_aux_name", SqlDbType.NVarChar,50),
					new SqlParameter("@p_aux_state", SqlDbType.Int,4)};
			parameters[0].Value = model.DeviceId;
			parameters[1].Value = model.AuxNo;
			parameters[2].Value = model.PrinterNumber;
			parameters[3].Value = model.AuxName;
			parameters[4].Value = model.AuxState;

            // Unlike Update and Delete, the helper's return value is passed straight back instead
            // of being turned into a bool.
            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.AccAuxiliary model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update [acc_auxiliary] set ");
			strSql.Append("[device_id]=@p_device_id,");
			strSql.Append("[aux_no]=@p_aux_no,");
			strSql.Append("[printer_number]=@p_printer_number,");
			strSql.Append("[aux_name]=@p_aux_name,");
			strSql.Append("[aux_state]=@p_aux_state ");
			strSql.Append(" where ID=@p_ID");
			SqlParameter[] parameters = {
					new SqlParameter("@p_device_id", SqlDbType.Int,4),
					new SqlParameter("@p_aux_no", SqlDbType.Int,4),
					new SqlParameter("@p_printer_number", SqlDbType.NVarChar,50),
					new SqlParameter("@p_aux_name", SqlDbType.NVarChar,50),
					new SqlParameter("@p_aux_state", SqlDbType.Int,4),
					new SqlParameter("@p_ID", SqlDbType.BigInt,8)};
			parameters[0].Value = model.DeviceId;
			parameters[1].Value = model.AuxNo;
			parameters[2].Value = model.PrinterNumber;
			parameters[3].Value = model.AuxName;
			parameters[4].Value = model.AuxState;
			// The model's Id only selects the row; all five other columns are overwritten with the
			// model's values.
			parameters[5].Value = model.Id;

			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
			// A positive count means at least one row had this ID; zero means nothing matched and
			// false is returned.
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
		public bool Delete(int ID)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_auxiliary ");
			strSql.Append(" where ID=@p_ID" );
			SqlParameter[] parameters = {
					new SqlParameter("@p_ID", SqlDbType.Int,4)			};
			parameters[0].Value = ID;

			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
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
		public bool DeleteList(string IDlist )
		{
			SqlParameter[] parameters;
			string ids = BuildInClause(IDlist, "@p_ID", out parameters);
			// When no entry parses, e.g. for null, "" or "a,b", the method returns false before
			// running a statement, since "in ()" would not be valid SQL.
			if (ids == "")
			{
				return false;
			}
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_auxiliary ");
			strSql.Append(" where ID in ("+ids + ")  ");
			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
			if (rows > 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

        public bool DeleteByMachineIdList(string strIDs)
        {
            SqlParameter[] parameters;
            // Parsing is the same as in DeleteList, but values are matched against device_id, so
            // all auxiliaries of the listed devices are removed.
            string ids = BuildInClause(strIDs, "@p_device_id", out parameters);
            if (ids == "")
            {
                return false;
            }
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_auxiliary ");
            strSql.Append(" where [device_id] in (" + ids + ")");
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private static string BuildInClause(string idList, string prefix, out SqlParameter[] parameters)
        {
            List<SqlParameter> list = new List<SqlParameter>();
            StringBuilder names = new StringBuilder();
            foreach (string item in (idList ?? "").Split(','))
            {
                long id;
                // Trim allows spaces around commas; text that is not a number or overflows a long
                // is dropped without error.
                if (!long.TryParse(item.Trim(), out id))
                {
                    continue;
                }
                string name = prefix + list.Count;
                if (names.Length > 0)
                {
                    names.Append(",");
                }
                names.Append(name);
                SqlParameter parameter = new SqlParameter(name, SqlDbType.BigInt, 8);
                parameter.Value = id;
                list.Add(parameter);
            }
            parameters = list.ToArray();
            return names.ToString();
        }

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.AccAuxiliary DataConvert(DataRow dr)
		{
			OBMEVAN.Data.Model.AccAuxiliary model=new OBMEVAN.Data.Model.AccAuxiliary();
			// DBNull.ToString() returns an empty string, so a database null fails this check and
			// the property keeps its default; every column below is handled the same way.
			if (dr["id"]!=null && dr["id"].ToString()!="")
			{
				model.Id= int.Parse(dr["id"].ToString());
			}
			if (dr["device_id"]!=null && dr["device_id"].ToString()!="")
			{
				model.DeviceId=int.Parse(dr["device_id"].ToString());
			}
			if (dr["aux_no"]!=null && dr["aux_no"].ToString()!="")
			{
				model.AuxNo=int.Parse(dr["aux_no"].ToString());
			}
            if (dr["printer_number"] != null && dr["printer_number"].ToString() != "")
            {
				model.PrinterNumber=dr["printer_number"].ToString();
			}
			if (dr["aux_name"]!=null && dr["aux_name"].ToString()!="")
			{
				model.AuxName=dr["aux_name"].ToString();
			}
			if (dr["aux_state"]!=null && dr["aux_state"].ToString()!="")
			{
				// The stored int is cast to AccAuxiliaryState without validation, so a number with
				// no enum member is kept as it is.
				model.AuxState=(Model.AccAuxiliary.AccAuxiliaryState) int.Parse(dr["aux_state"].ToString());
			}
			return model;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.AccAuxiliary GetModel(int ID)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("SELECT [id],[device_id],[aux_no],[printer_number],[aux_name],[aux_state] FROM [acc_auxiliary] ");
			// ID is an int, so the appended text is only digits with an optional minus sign.
			strSql.Append(" where ID=" + ID+"");
			DataSet ds = DbHelperSQL.Query(strSql.ToString());
			if (ds != null)
			{
				if (ds.Tables.Count > 0)
				{
					if (ds.Tables[0].Rows.Count > 0)
					{
						// Only the first row is converted; if no row matches, null is returned
						// below.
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
			strSql.Append("SELECT [id],[device_id],[aux_no],[printer_number],[aux_name],[aux_state] FROM [acc_auxiliary] ");
			// strWhere must not be null, because Trim is called on it; a blank string returns
			// every row, and any other text is appended as the where clause.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}
		public void InitTable()
		{
			StringBuilder strSql=new StringBuilder();
			// TRUNCATE removes all rows of acc_auxiliary in one statement instead of deleting them
			// one by one.
			strSql.Append("Truncate Table acc_auxiliary");
			int rows=DbHelperSQL.ExecuteSql(strSql.ToString());
		}
	}
}
