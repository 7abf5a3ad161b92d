/*
 * Maps the AlarmLog table to AlarmLog model objects through DbHelperOleDb. The write methods build
 * parameterized insert, update and delete statements from a model or an ID. The read methods run a
 * select and hand each DataRow to DataConvert, which GetModel uses for a single record. DeleteList
 * reduces its comma-separated input to integers before building an IN list, and InitTable empties
 * the whole table. The class keeps no fields, so the methods can be called in any order.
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
	/// 数据访问类:AlarmLog
	/// </summary>
	public class AlarmLogDal:IAlarmLog
	{
		public AlarmLogDal()
		{}
		#region  BasicMethod
        /// <summary>
        /// Defers entirely to DbHelperOleDb.GetMaxID with the ID column and the AlarmLog table
        /// names.
        /// </summary>
        public int GetMaxId()
        {
            return DbHelperOleDb.GetMaxID("ID", "AlarmLog");
        }
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int ID)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from AlarmLog");
			strSql.Append(" where ID=@p_ID");
			// OLE DB binds parameters by position rather than by name, so the array order must
			// match the placeholder order in the SQL.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_ID", OleDbType.Integer,4)			};
			parameters[0].Value = ID;

			return DbHelperOleDb.Exists(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.AlarmLog model)
		{
			// ID is absent from the column list, so the insert leaves the ID value to the table.
			// The helper's result is returned as is, rather than turned into a bool as in Update.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into AlarmLog(");
			strSql.Append("Operator,EnrollNumber,LogTime,MachineAlias,AlarmType)");
			strSql.Append(" values (");
			strSql.Append("@p_Operator,@p_EnrollNumber,@p_LogTime,@p_MachineAlias,@p_AlarmType)");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_Operator", OleDbType.VarChar,20),
					new OleDbParameter("@p_EnrollNumber", OleDbType.VarChar,30),
					new OleDbParameter("@p_LogTime", OleDbType.Date),
					new OleDbParameter("@p_MachineAlias", OleDbType.VarChar,20),
					new OleDbParameter("@p_AlarmType", OleDbType.Integer,4)};
			parameters[0].Value = model.Operator;
			parameters[1].Value = model.EnrollNumber;
			parameters[2].Value = model.LogTime;
			parameters[3].Value = model.MachineAlias;
			parameters[4].Value = model.AlarmType;

			return DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.AlarmLog model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update AlarmLog set ");
			strSql.Append("Operator=@p_Operator,");
			strSql.Append("EnrollNumber=@p_EnrollNumber,");
			strSql.Append("LogTime=@p_LogTime,");
			strSql.Append("MachineAlias=@p_MachineAlias,");
			strSql.Append("AlarmType=@p_AlarmType");
			strSql.Append(" where ID=@p_ID");
			// The ID parameter comes last because its placeholder is the last one in the
			// statement; moving it would bind values to the wrong columns.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_Operator", OleDbType.VarChar,20),
					new OleDbParameter("@p_EnrollNumber", OleDbType.VarChar,30),
					new OleDbParameter("@p_LogTime", OleDbType.Date),
					new OleDbParameter("@p_MachineAlias", OleDbType.VarChar,20),
					new OleDbParameter("@p_AlarmType", OleDbType.Integer,4),
					new OleDbParameter("@p_ID", OleDbType.Integer,4)};
			parameters[0].Value = model.Operator;
			parameters[1].Value = model.EnrollNumber;
			parameters[2].Value = model.LogTime;
			parameters[3].Value = model.MachineAlias;
			parameters[4].Value = model.AlarmType;
			parameters[5].Value = model.ID;

			// Any affected row counts as success; an ID that matches nothing gives false.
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
		public bool Delete(int ID)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from AlarmLog ");
			strSql.Append(" where ID=@p_ID");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_ID", OleDbType.Integer,4)			};
			parameters[0].Value = ID;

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
		public bool DeleteList(string IDlist )
		{
			// Example: "3, x,7,,3" keeps 3, 7 and 3, giving "3,7,3". Pieces that fail int.TryParse
			// are dropped, and a null list is treated as empty.
			StringBuilder idSql=new StringBuilder();
			foreach(string part in (IDlist ?? "").Split(','))
			{
				int idValue;
				if(int.TryParse(part.Trim(), out idValue))
				{
					if(idSql.Length>0)
					{
						idSql.Append(",");
					}
					idSql.Append(idValue);
				}
			}
			// With no valid IDs, no statement is sent and false is returned, so an empty IN list
			// never reaches the database.
			if(idSql.Length==0)
			{
				return false;
			}
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from AlarmLog ");
			// The IN list holds only integers written back out by the loop above.
			strSql.Append(" where ID in ("+idSql + ")  ");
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
		public OBMEVAN.Data.Model.AlarmLog DataConvert(DataRow dr)
		{
			OBMEVAN.Data.Model.AlarmLog model=new OBMEVAN.Data.Model.AlarmLog();
			
				// A database null becomes "" through ToString, so null or empty columns leave the
				// model's default for that property. Non-empty values are parsed, and a value that
				// int.Parse or DateTime.Parse cannot read throws.
				if(dr["ID"]!=null && dr["ID"].ToString()!="")
				{
					model.ID=int.Parse(dr["ID"].ToString());
				}
				if(dr["Operator"]!=null && dr["Operator"].ToString()!="")
				{
					model.Operator=dr["Operator"].ToString();
				}
				if(dr["EnrollNumber"]!=null && dr["EnrollNumber"].ToString()!="")
				{
					model.EnrollNumber=dr["EnrollNumber"].ToString();
				}
				if(dr["LogTime"]!=null && dr["LogTime"].ToString()!="")
				{
					// LogTime goes through its string form and back, so the parsing follows the
					// current culture.
					model.LogTime=DateTime.Parse(dr["LogTime"].ToString());
				}
				if(dr["MachineAlias"]!=null && dr["MachineAlias"].ToString()!="")
				{
					model.MachineAlias=dr["MachineAlias"].ToString();
				}
				if(dr["AlarmType"]!=null && dr["AlarmType"].ToString()!="")
				{
					model.AlarmType=int.Parse(dr["AlarmType"].ToString());
				}
	
			return model;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.AlarmLog GetModel(int ID)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			strSql.Append(" ID,Operator,EnrollNumber,LogTime,MachineAlias,AlarmType ");
			strSql.Append(" from AlarmLog ");
			strSql.Append(" where ID="+ID);
			// Only the first row is converted. Null comes back when the helper returns no DataSet,
			// no table or no rows.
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
			strSql.Append("select ID,Operator,EnrollNumber,LogTime,MachineAlias,AlarmType ");
			strSql.Append(" FROM AlarmLog ");
			// A blank or whitespace-only filter returns every row, while a null strWhere throws at
			// Trim. Any other text is appended after "where" as raw SQL.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperOleDb.Query(strSql.ToString());
		}

        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from AlarmLog");
            // Removes all rows; the affected-row count is stored but not used.
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
		#endregion  BasicMethod
	}
}
