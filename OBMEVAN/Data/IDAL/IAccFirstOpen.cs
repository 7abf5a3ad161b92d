using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层AccFirstOpen
	/// </summary>
	public interface IAccFirstOpen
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
		/// 增加一条数据
		/// </summary>
		int Add(AccFirstOpen model);
		/// <summary>
		/// 更新一条数据
		/// </summary>
		bool Update(AccFirstOpen model);
		/// <summary>
		/// 删除一条数据
		/// </summary>
		bool Delete(int id);
		/// <summary>
		/// 批量删除数据
		/// </summary>
		bool DeleteList(string idlist);
		/// <summary>
		/// 按时间段删除数据
		/// </summary>
		bool DeleteByTimeId(int id);
		/// <summary>
		/// 按门删除数据
		/// </summary>
		bool DeleteByDoorId(int id);
		/// <summary>
		/// DataRow 转换实体.
		/// </summary>
		AccFirstOpen DataConvert(DataRow dr);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		AccFirstOpen GetModel(int id);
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
