using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层DeptAdmin
	/// </summary>
	public interface IDeptAdmin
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
		int Add(DeptAdmin model);
		/// <summary>
		/// 更新一条数据
		/// </summary>
		bool Update(DeptAdmin model);
		/// <summary>
		/// 删除一条数据
		/// </summary>
		bool Delete(int id);
		bool DeleteByUserID(int id);
		bool DeleteByDeptID(int id);
		/// <summary>
		/// 批量删除数据1
		/// </summary>
		bool DeleteList(string idlist);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		DeptAdmin DataConvert(System.Data.DataRow dr);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		DeptAdmin GetModel(int id);
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList(string strWhere);
		/// <summary>
		/// Deletes every row in deptadmin. The row count is not used, so an empty table is not
		/// reported.
		/// </summary>
		void InitTable();
		#endregion  成员方法
	}
}
