/*
 * Declares data access for Template records: max-ID and existence checks, insert or update of one
 * record or a list, delete by TEMPLATEID or an ID-list string, DataRow conversion, and queries
 * returning a DataSet, chosen fields or a per-user template count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层Template
	/// </summary>
	public interface ITemplate
	{
		#region  成员方法
		int GetMaxId();
		bool Exists(int TEMPLATEID);
		/// <summary>
		/// Unlike the single-record Add, this returns void, so a batch insert reports no count or
		/// ID back to the caller.
		/// </summary>
		void Add(List<Template> list);
		int Add(Template model);
		bool Update(Template model);
		void Update(List<Template> list);
		void Update(List<Template> list, int FpVersion);
		bool Delete(int TEMPLATEID);
		bool DeleteList(string TEMPLATEIDlist);
		Template DataConvert(DataRow dr);
		Template GetModel(int TEMPLATEID);
		DataSet GetList(string strWhere);
		/// <summary>
		/// </summary>
		/// <returns>key:userid,value : template count</returns>
		Dictionary<int, int> GetUserId_TemplateCountDic(string Filter);
		/// <summary>
		/// </summary>
		/// <param name="Fields">Fields to select,separated with ","</param>
		/// <returns></returns>
		DataTable GetFields(string Fields, string strWhere);
		void InitTable();
		#endregion  成员方法
	}
}
