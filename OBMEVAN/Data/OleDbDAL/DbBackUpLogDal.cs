/*
 * Reads and writes rows of the dbbackuplog table as DbBackUpLog models via DbHelperOleDb. Add and
 * Update bind eleven model fields in a fixed order, and Update adds id as a twelfth. Delete and
 * DeleteList remove rows by id, the latter after reducing its comma-separated input to integers.
 * GetModel and GetList select the same twelve columns, and DataConvert turns a returned DataRow
 * into a model, skipping empty columns and reading imflag from "1" or a true-like string.
 * InitTable clears the table; the class keeps no fields, so each call stands alone.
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
	/// 数据访问类:DbBackUpLog
	/// </summary>
	public class DbBackUpLogDal:IDbBackUpLog
	{
		public DbBackUpLogDal()
		{}
		#region  BasicMethod
        public int GetMaxId()
        {
            // Uses the lowercase "id" and "dbbackuplog" names, matching the SQL elsewhere in this
            // class.
            return DbHelperOleDb.GetMaxID("id", "dbbackuplog"); 
        }
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from dbbackuplog");
			strSql.Append(" where id=@p_id");
			// Parameter names are only labels here: OLE DB matches them to placeholders by
			// position.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			return DbHelperOleDb.Exists(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.DbBackUpLog model)
		{
			// id is not in the column list; eleven columns receive eleven parameters in the same
			// order as their placeholders. The helper's return value is passed straight back to
			// the caller.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into dbbackuplog(");
			strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,user_id,starttime,imflag,successflag)");
			strSql.Append(" values (");
			strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_user_id,@p_starttime,@p_imflag,@p_successflag)");
			// imflag is bound as OleDbType.Boolean, while successflag is text of up to 50
			// characters rather than a flag type.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_user_id", OleDbType.Integer,4),
					new OleDbParameter("@p_starttime", OleDbType.Date),
					new OleDbParameter("@p_imflag", OleDbType.Boolean,1),
					new OleDbParameter("@p_successflag", OleDbType.VarChar,50)};
			// Index n of this array must line up with the nth placeholder above. Adding a column
			// means adding it at the matching position in both the column list and this array.
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.status;
			parameters[7].Value = model.user_id;
			parameters[8].Value = model.starttime;
			parameters[9].Value = model.imflag;
			parameters[10].Value = model.successflag;

			return DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.DbBackUpLog model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update dbbackuplog set ");
			strSql.Append("change_operator=@p_change_operator,");
			strSql.Append("change_time=@p_change_time,");
			strSql.Append("create_operator=@p_create_operator,");
			strSql.Append("create_time=@p_create_time,");
			strSql.Append("delete_operator=@p_delete_operator,");
			strSql.Append("delete_time=@p_delete_time,");
			strSql.Append("status=@p_status,");
			strSql.Append("user_id=@p_user_id,");
			strSql.Append("starttime=@p_starttime,");
			strSql.Append("imflag=@p_imflag,");
			strSql.Append("successflag=@p_successflag");
			strSql.Append(" where id=@p_id");
			// These are the same eleven parameters as in Add, plus id at index 11 for the where
			// clause, which comes last in the statement.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_user_id", OleDbType.Integer,4),
					new OleDbParameter("@p_starttime", OleDbType.Date),
					new OleDbParameter("@p_imflag", OleDbType.Boolean,1),
					new OleDbParameter("@p_successflag", OleDbType.VarChar,50),
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.status;
			parameters[7].Value = model.user_id;
			parameters[8].Value = model.starttime;
			parameters[9].Value = model.imflag;
			parameters[10].Value = model.successflag;
			parameters[11].Value = model.id;

			// A row count above zero means at least one record with this id was changed; zero
			// matches gives false without an error.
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
			strSql.Append("delete from dbbackuplog ");
			strSql.Append(" where id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			// Returns false when no row had this id, so deleting the same id a second time yields
			// false.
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
			// Example: "10, 11 ,abc" yields "10,11". Null or all-invalid input leaves idSql empty.
			StringBuilder idSql=new StringBuilder();
			foreach(string part in (idlist ?? "").Split(','))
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
			// Returning false here skips the query when no valid id remains.
			if(idSql.Length==0)
			{
				return false;
			}
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from dbbackuplog ");
			strSql.Append(" where id in ("+idSql + ")  ");
			// idSql holds only integers written back out by the loop, and it is placed
			// unparameterized in the IN list.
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
		public OBMEVAN.Data.Model.DbBackUpLog DataConvert(DataRow dr)
		{
			OBMEVAN.Data.Model.DbBackUpLog model=new OBMEVAN.Data.Model.DbBackUpLog();
			
				// Each column is copied only when its text is non-empty, and DBNull's ToString is
				// empty, so null columns keep the model's defaults. Int and date columns are
				// parsed from their text and throw on values that cannot be read.
				if(dr["id"]!=null && dr["id"].ToString()!="")
				{
					model.id=int.Parse(dr["id"].ToString());
				}
				if(dr["change_operator"]!=null && dr["change_operator"].ToString()!="")
				{
					model.change_operator=dr["change_operator"].ToString();
				}
				if(dr["change_time"]!=null && dr["change_time"].ToString()!="")
				{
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
				if(dr["user_id"]!=null && dr["user_id"].ToString()!="")
				{
					model.user_id=int.Parse(dr["user_id"].ToString());
				}
				if(dr["starttime"]!=null && dr["starttime"].ToString()!="")
				{
					model.starttime=DateTime.Parse(dr["starttime"].ToString());
				}
				if(dr["imflag"]!=null && dr["imflag"].ToString()!="")
				{
					// A Boolean value's ToString gives "True" or "False", hence the lowercase
					// comparison, and "1" covers numeric storage. Any other non-empty text, such
					// as "0" or "False", sets false.
					if((dr["imflag"].ToString()=="1")||(dr["imflag"].ToString().ToLower()=="true"))
					{
						model.imflag=true;
					}
					else
					{
						model.imflag=false;
					}
				}
				// successflag is kept as text, with no conversion.
				if(dr["successflag"]!=null && dr["successflag"].ToString()!="")
				{
					model.successflag=dr["successflag"].ToString();
				}
	
			return model;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.DbBackUpLog GetModel(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,user_id,starttime,imflag,successflag ");
			strSql.Append(" from dbbackuplog ");
			strSql.Append(" where id="+id);
			// Only the first row is used. The method returns null when there is no DataSet, no
			// table or no row.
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
			strSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,user_id,starttime,imflag,successflag ");
			strSql.Append(" FROM dbbackuplog ");
			// A blank filter means no where clause, so all rows are returned; a null strWhere
			// throws a NullReferenceException at Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperOleDb.Query(strSql.ToString());
		}

        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from dbbackuplog");
            // Deletes every row in dbbackuplog; the row count is not used.
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
		#endregion  BasicMethod
	}
}
