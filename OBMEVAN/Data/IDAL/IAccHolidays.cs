using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层AccHolidays
	/// </summary>
	public interface IAccHolidays
	{
		#region  成员方法
		/// <summary>
		/// 得到最大ID
		/// </summary>
		int GetMaxId();
		/// <summary>
		/// 根据条件得到数据ID
		/// </summary>
		int Search(string strdata);
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		bool Exists(string name);
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		bool Exists(int id);
		/// <summary>
		/// 增加一条数据
		/// </summary>
		int Add(AccHolidays model);
		/// <summary>
		/// 更新一条数据
		/// </summary>
		bool Update(AccHolidays model);
		/// <summary>
		/// 删除一条数据
		/// </summary>
		bool Delete(int id);
		/// <summary>
		/// 批量删除数据
		/// </summary>
		bool DeleteList(string idlist);
		AccHolidays DataConvert(DataRow dr);
		AccHolidays GetModel(int id);
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList(string strWhere);
		/// <summary>
		/// 删除所有数据
		/// </summary>
		void InitTable();
		#endregion  成员方法
	}
}
