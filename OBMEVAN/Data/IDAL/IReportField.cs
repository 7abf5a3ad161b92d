using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层ReportField
	/// </summary>
	public interface IReportField
	{
		#region  成员方法
		/// <summary>
		/// Inserts one field row for a report; returns the affected row count from ExecuteSql, so 1
		/// on success.
		/// </summary>
		int Add(ReportField model);
		/// <summary>
		/// A field row is identified by report id, table name and field name together; returns true
		/// only if at least one row was removed.
		/// </summary>
		bool Delete(int CRId,string TableName,string FieldName);
		/// <summary>
		/// 根据报表ID列表删除报表字段
		/// </summary>
		/// <param name="Idlist">报表ID列表（由逗号连接）</param>
		bool DeleteByReportIdList(string Idlist);
		/// <summary>
		/// 根据DataRow转化成ReportField
		/// </summary>
		ReportField DataConvert(DataRow dr);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		/// <param name="Id"></param>
		/// <returns></returns>
		ReportField GetModel(int Id);
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList(string strWhere);
		/// <summary>
		/// 初始化操作表的数据
		/// </summary>
		void InitTable();
		#endregion  成员方法
	}
}
