using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层AccLinkAgeIo
	/// </summary>
	public interface IAccLinkAgeIo
	{
		#region  成员方法
		/// <summary>
		/// 得到Access自增字段当前最大值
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
		int Add(AccLinkAgeIo model);
		/// <summary>
		/// 更新一条数据
		/// </summary>
		bool Update(AccLinkAgeIo model);
		bool DeleteByDevID(int id);
		/// <summary>
		/// 删除一条数据
		/// </summary>
		bool Delete(int id);
		/// <summary>
		/// 批量删除数据
		/// </summary>
		bool DeleteList(string idlist);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		AccLinkAgeIo DataConvert(DataRow dr);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		AccLinkAgeIo GetModel(int id);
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
