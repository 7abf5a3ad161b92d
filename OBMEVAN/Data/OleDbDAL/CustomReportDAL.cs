/*
 * Reads and writes rows of the CustomReport table (Id, ReportName, Memo) through the static
 * DbHelperOleDb helper, one SQL statement per call, with no transaction spanning calls. Single-row
 * operations pass their values as OleDb parameters. List deletion rebuilds its id list from parsed
 * integers before splicing it into the SQL text. Query methods return either a raw DataSet or,
 * through DataConvert, a model built from the first row.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using System.Collections.Generic;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;//Please add references
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:CustomReportDAL
	/// </summary>
	public class CustomReportDAL:ICustomReport
	{

		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
		return DbHelperOleDb.GetMaxID("Id", "CustomReport"); 
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from CustomReport");
			strSql.Append(" where Id=@p_Id");
			// OleDb binds parameters by position, not by name, so the array order must follow the
			// order of the placeholders in the SQL text.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_Id", OleDbType.Integer,4)			};
			parameters[0].Value = Id;

			return DbHelperOleDb.Exists(strSql.ToString(),parameters);
		}

     
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.CustomReport model)
		{
			StringBuilder strSql=new StringBuilder();
			// Id is left out of the column list, and the return value is the affected-row count (1
			// for a successful insert), not the new Id.
			strSql.Append("insert into CustomReport([ReportName],[Memo])");
			strSql.Append(" values (@p_ReportName,@p_Memo)");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_ReportName", OleDbType.VarChar,50),
					new OleDbParameter("@p_Memo", OleDbType.VarChar,50)};

			parameters[0].Value = model.ReportName;
			parameters[1].Value = model.Memo;

			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);

			return rows;
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.CustomReport model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update [CustomReport] set ");
			strSql.Append("[ReportName]=@p_ReportName,");
			strSql.Append("[Memo]=@p_Memo");
			strSql.Append(" where Id=@p_Id");
			// Array order matches placeholder order: ReportName, then Memo, then Id last for the
			// where clause.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_ReportName", OleDbType.VarChar,50),
					new OleDbParameter("@p_Memo", OleDbType.VarChar,50),
					new OleDbParameter("@p_Id", OleDbType.Integer,4)};
			parameters[0].Value = model.ReportName;
			parameters[1].Value = model.Memo;
			parameters[2].Value = model.Id;

			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
			// False means no row had model.Id.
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
		public bool Delete(int Id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from CustomReport ");
			strSql.Append(" where Id=@p_Id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_Id", OleDbType.Integer,4)			};
			parameters[0].Value = Id;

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
		public bool DeleteList(string Idlist )
		{
			string safeIds = SafeIdList(Idlist);
			// An empty result covers null, empty and wholly unparseable input; returning early
			// keeps an empty in () list from reaching the database.
			if (safeIds == "")
			{
				return false;
			}
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from CustomReport ");
			strSql.Append(" where Id in ("+safeIds + ")  ");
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
		/// Keeps only the comma-separated parts that parse as Int32 and writes them back as
		/// numbers. For example, " 3, x,5 ,," becomes "3,5", and "+4, 99999999999" becomes "4"
		/// because the out-of-range part fails to parse.
		/// </summary>
		private static string SafeIdList(string idlist)
		{
			List<string> ids = new List<string>();
			if (!string.IsNullOrEmpty(idlist))
			{
				foreach (string part in idlist.Split(','))
				{
					int value;
					if (int.TryParse(part.Trim(), out value))
					{
						ids.Add(value.ToString());
					}
				}
			}
			return string.Join(",", ids.ToArray());
		}
        #region other

        public OBMEVAN.Data.Model.CustomReport DataConvert(DataRow dr)
        {
            Model.CustomReport model = new Model.CustomReport();
            // DBNull.ToString() yields an empty string, so NULL columns are skipped and keep the
            // model's default values; a column name missing from the row throws from the DataRow
            // indexer.
            if (dr["Id"] != null && dr["Id"].ToString() != "")
            {
                model.Id = int.Parse(dr["Id"].ToString());
            }
            if (dr["ReportName"] != null && dr["ReportName"].ToString() != "")
            {
                model.ReportName = dr["ReportName"].ToString();
            }
            if (dr["Memo"] != null && dr["Memo"].ToString() != "")
            {
                model.Memo = dr["Memo"].ToString();
            }
            return model;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.CustomReport GetModel(int Id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT [Id],[ReportName],[Memo] FROM [CustomReport] ");
            strSql.Append(" where Id=" + Id);
            DataSet ds = DbHelperOleDb.Query(strSql.ToString());
            // Returns null when the query yields no DataSet, no table or no row; only the first
            // row is converted.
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
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT [Id],[ReportName],[Memo] FROM [CustomReport] ");
            // strWhere must not be null, since Trim would throw. A blank string reads every row;
            // any other text is appended verbatim after where.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOleDb.Query(strSql.ToString());
        }

        /// <summary>
        /// Removes every row of CustomReport; the affected count held in ret is discarded.
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("Delete From CustomReport");
            var ret = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }

        #endregion

		#endregion  BasicMethod
	}
}
