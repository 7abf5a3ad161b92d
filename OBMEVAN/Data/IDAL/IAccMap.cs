using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层AccMap
	/// </summary>
	public interface IAccMap
	{
		#region  成员方法
		/// <summary>
		/// 获得最大ID
		/// </summary>
		int GetMaxId();
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		bool Exists(int id);
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		bool Exists(string name);
		/// <summary>
		/// 增加一条数据
		/// </summary>
		int Add(AccMap model);
		/// <summary>
		/// 更新一条数据
		/// </summary>
		bool Update(AccMap model);
		/// <summary>
		/// 删除一条数据
		/// </summary>
		bool Delete(int id);
		/// <summary>
		/// 批量删除数据
		/// </summary>
		bool DeleteList(string idlist);
		/// <summary>
		/// DataRow 转换实体.
		/// </summary>
		AccMap DataConvert(DataRow dr);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		AccMap GetModel(int id);
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList(string strWhere);
		/// <summary>
		/// 初始化表
		/// </summary>
		void InitTable();
		#endregion  成员方法
	}
}
