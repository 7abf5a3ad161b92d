using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层DbBackUpLog
	/// </summary>
	public interface IDbBackUpLog
	{
		#region  成员方法
		int GetMaxId();
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		bool Exists(int id);
		/// <summary>
		/// 增加一条数据
		/// </summary>
		int Add(DbBackUpLog model);
		/// <summary>
		/// 更新一条数据
		/// </summary>
		bool Update(DbBackUpLog model);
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
		DbBackUpLog DataConvert(DataRow dr);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		DbBackUpLog GetModel(int id);
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList(string strWhere);
		void InitTable();
		#endregion  成员方法
	}
}
