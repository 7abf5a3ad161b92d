using System;
using System.Collections.Generic;

namespace OBMEVAN.Data.IDAL.PullSDK
{
	/// <summary>
	/// 设备数据表的基本操作
	/// 返回值: 大于等于0成功, 小于0为设备错误码
	/// </summary>
	public interface IDALBase<T>
	{
		/// <summary>
		/// 添加一条记录
		/// </summary>
		int Add(T model);
		/// <summary>
		/// 添加一批记录
		/// </summary>
		int Add(List<T> list);
		/// <summary>
		/// 获取全部记录
		/// </summary>
		List<T> GetList(ref int ret);
		/// <summary>
		/// 按过滤条件获取记录
		/// </summary>
		List<T> GetList(string filter, string options, ref int ret);
		/// <summary>
		/// 记录总数
		/// </summary>
		int GetAllCount();
		/// <summary>
		/// 符合过滤条件的记录数
		/// </summary>
		int GetAllCount(string filter, string options);
		/// <summary>
		/// 删除一条记录
		/// </summary>
		int Delete(T model);
		/// <summary>
		/// 删除一批记录
		/// </summary>
		int Delete(List<T> list);
		/// <summary>
		/// 清除全部记录
		/// </summary>
		int Delete();
	}
}
