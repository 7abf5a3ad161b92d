using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层AccInterlock
	/// </summary>
	public interface IAccInterlock
	{
		#region  成员方法
		/// <summary>
		/// 获取最大Id
		/// </summary>
		int GetMaxId();
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		bool Exists(int id);
		/// <summary>
		/// 增加一条数据
		/// </summary>
		int Add(AccInterlock model);
		/// <summary>
		/// 更新一条数据
		/// </summary>
		bool Update(AccInterlock model);
		/// <summary>
		/// Clears every interlock row for a controller, so there may be several. It returns true if
		/// at least one row was deleted.
		/// </summary>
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
		AccInterlock DataConvert(System.Data.DataRow dr);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		AccInterlock GetModel(int id);
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList(string strWhere);
		/// <summary>
		/// Deletes every row in acc_interlock. The row count is ignored.
		/// </summary>
		void InitTable();
		#endregion  成员方法
	}
}
