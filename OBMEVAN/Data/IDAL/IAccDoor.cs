using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层AccDoor
	/// </summary>
	public interface IAccDoor
	{
		#region  成员方法
		/// <summary>
		/// 获得ID值
		/// </summary>
		int GetMaxId();
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		bool Exists(int id);
		bool Exists(string name);
		/// <summary>
		/// 增加一条数据
		/// </summary>
		int Add(AccDoor model);
		/// <summary>
		/// 更新一条数据
		/// </summary>
		bool Update(AccDoor model);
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
		AccDoor DataConvert(DataRow dr);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		AccDoor GetModel(int id);
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList(string strWhere);
		int GetListCount(string strWhere);
		DataSet GetListCount(string strWhere, bool isConect);
		void IsConnectDb(bool isConnect);
		void InitTable();
		#endregion  成员方法
	}
}
