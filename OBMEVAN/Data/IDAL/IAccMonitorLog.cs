using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层AccMonitorLog
	/// </summary>
	public interface IAccMonitorLog
	{
		#region  成员方法
		/// <summary>
		/// 得到最大ID
		/// </summary>
		int GetMaxId();
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		bool Exists(int id);
		/// <summary>
		/// 增加一条数据
		/// </summary>
		int Add(AccMonitorLog model);
		/// <summary>
		/// 更新一条数据
		/// </summary>
		bool Update(AccMonitorLog model);
		/// <summary>
		/// 删除一条数据
		/// </summary>
		bool Delete(int id);
		/// <summary>
		/// 删除所有数据
		/// </summary>
		bool DeleteAll();
		/// <summary>
		/// 批量删除数据
		/// </summary>
		bool DeleteList(string idlist);
		/// <summary>
		/// 根据条件做删除操作
		/// </summary>
		int Delete(string where);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		AccMonitorLog DataConvert(DataRow dr);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		AccMonitorLog GetModel(int id);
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
