using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层ActionLog
	/// </summary>
	public interface IActionLog
	{
		#region  成员方法
		/// <summary>
		/// 获取最大数字编号
		/// </summary>
		int GetMaxId();
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		bool Exists(int id);
		/// <summary>
		/// 增加一条数据
		/// </summary>
		int Add(ActionLog model);
		/// <summary>
		/// 更新一条数据
		/// </summary>
		bool Update(ActionLog model);
		/// <summary>
		/// 删除一条数据
		/// </summary>
		bool Delete(int id);
		/// <summary>
		/// 批量删除数据
		/// </summary>
		bool DeleteList(string idlist);
		/// <summary>
		/// 根据DataRow转化成ActionLog
		/// </summary>
		ActionLog DataConvert(DataRow dr);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		ActionLog GetModel(int id);
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList(string strWhere);
		/// <summary>
		/// 初始化操作表的数据
		/// </summary>
		void InitTable();
		#endregion  成员方法
	}
}
