/*
 * Stores and reads ReportField rows, each linking a CRId to a TableName, a FieldName and a
 * ShowIndex, and every statement runs through the shared DbHelperOleDb helper. Add and Delete bind
 * their values through OleDbParameter arrays, while DeleteByReportIdList, GetModel and GetList
 * build their SQL from text. Query results come back as DataSets, and DataConvert maps one row
 * onto the model. Nothing is kept between calls.
 */
using System;
using System.Data;
using System.Text;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using System.Data.OleDb;
namespace OBMEVAN.Data.OleDbDAL
{	
	/// <summary>
	/// 数据访问类:ReportField
	/// </summary>
	public class ReportFieldDAL:IReportField
	{
	   	/// <summary>
	   	/// Writes the four columns in the order of the parameter array, which OleDb binds by
	   	/// position, and returns ExecuteSql's integer result as it is.
	   	/// </summary>
	   	public int Add(OBMEVAN.Data.Model.ReportField model)
		{
			StringBuilder strSql=new StringBuilder();
				strSql.Append("insert into ReportField([CRId],[TableName],[FieldName],[ShowIndex])");
			strSql.Append(" values (@p_CRId,@p_TableName,@p_FieldName,@p_ShowIndex)");
				OleDbParameter[] parameters = {
						new OleDbParameter("@p_CRId", OleDbType.Integer,4),
						new OleDbParameter("@p_TableName", OleDbType.VarChar,50),
						new OleDbParameter("@p_FieldName", OleDbType.VarChar,50),
						new OleDbParameter("@p_ShowIndex", OleDbType.Integer,4)};
			parameters[0].Value = model.CRId;
			parameters[1].Value = model.TableName;
			parameters[2].Value = model.FieldName;
			parameters[3].Value = model.ShowIndex;

			return DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
		}
        
		/// <summary>
		/// A row is matched on all three of CRId, TableName and FieldName, and the method returns
		/// true when ExecuteSql reports a positive count.
		/// </summary>
		public bool Delete(int CRId,string TableName,string FieldName)
		{
		
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from ReportField ");
			strSql.Append(" where CRId=@p_CRId and TableName=@p_TableName and FieldName=@p_FieldName");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_CRId", OleDbType.Integer,4),
					new OleDbParameter("@p_TableName", OleDbType.VarChar,50),
					new OleDbParameter("@p_FieldName", OleDbType.VarChar,50)};
			parameters[0].Value = CRId;
			parameters[1].Value = TableName;
			parameters[2].Value = FieldName;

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
		/// 根据报表ID列表删除报表字段
		/// </summary>
		/// <param name="Idlist">报表ID列表（由逗号连接）</param>
		public bool DeleteByReportIdList(string Idlist)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from ReportField ");
			System.Collections.Generic.List<string> ids=new System.Collections.Generic.List<string>();
			// Parses the list like DeleteList: null counts as empty, parts are trimmed and
			// non-integers are dropped, so "4,abc, 9" gives CRId in (4,9) and removes every field
			// row of those two reports.
			foreach(string part in (Idlist ?? "").Split(','))
			{
				int value;
				if(int.TryParse(part.Trim(), out value)) ids.Add(value.ToString());
			}
			strSql.Append(" where CRId in ("+string.Join(",", ids) + ")  ");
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
		/// 根据DataRow转化成ReportField
		/// </summary>
		public OBMEVAN.Data.Model.ReportField DataConvert(DataRow dr)
		{
			OBMEVAN.Data.Model.ReportField model=new OBMEVAN.Data.Model.ReportField();
			// DBNull values convert to empty strings and leave the default in place, and CRId and
			// ShowIndex go through int.Parse, which throws on non-integer text.
			if(dr["CRId"]!=null && dr["CRId"].ToString()!="")
			{
				model.CRId=int.Parse(dr["CRId"].ToString());
			}
			if(dr["TableName"]!=null && dr["TableName"].ToString()!="")
			{
				model.TableName=dr["TableName"].ToString();
			}
			if(dr["FieldName"]!=null && dr["FieldName"].ToString()!="")
			{
				model.FieldName=dr["FieldName"].ToString();
			}
			if(dr["ShowIndex"]!=null && dr["ShowIndex"].ToString()!="")
			{
				model.ShowIndex=int.Parse(dr["ShowIndex"].ToString());
			}
			return model;
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		/// <param name="Id"></param>
		/// <returns></returns>
		public OBMEVAN.Data.Model.ReportField GetModel(int Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("SELECT [CRId],[TableName],[FieldName],[ShowIndex] FROM [ReportField] ");
			// The integer Id is concatenated into the filter, and only the four listed columns are
			// read. Only the first matching row is converted, and null is returned when nothing
			// matches.
			strSql.Append(" where Id="+Id);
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
			strSql.Append("SELECT [CRId],[TableName],[FieldName],[ShowIndex] FROM [ReportField] ");
			// strWhere is used verbatim as the condition: a blank string returns all rows and a
			// null one throws on Trim. No order by is added, so the database decides the row
			// order.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperOleDb.Query(strSql.ToString());
		}
		
		/// <summary>
		/// 初始化操作表的数据
		/// </summary>
		public void InitTable()
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("Delete From ReportField");
			// Clears the whole ReportField table, and the count from ExecuteSql is discarded.
			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString());
		}
		
	}	
}
