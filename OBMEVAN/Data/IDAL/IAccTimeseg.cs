using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层AccTimeseg
	/// </summary>
	public interface IAccTimeseg
	{
		#region  成员方法
		/// <summary>
		/// 取最大的ID值
		/// </summary>
		/// <returns></returns>
		int GetMaxId();
		/// <summary>
		/// 按时间段名称搜索
		/// </summary>
		/// <param name="strdata"></param>
		/// <returns></returns>
		int Search(string strdata);
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		bool Exists(int id);
		/// <summary>
		/// 查询该时间段是否被其他组件所使用
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		bool IsUsing(int id);
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		bool Exists(string name);
		/// <summary>
		/// 增加一条数据
		/// </summary>
		int Add(AccTimeseg model);
		/// <summary>
		/// 更新一条数据
		/// </summary>
		bool Update(AccTimeseg model);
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
		AccTimeseg DataConvert(System.Data.DataRow dr);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		AccTimeseg GetModel(int id);
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList(string strWhere);
		/// <summary>
		/// 清空表
		/// </summary>
		void InitTable();
		#endregion  成员方法
	}
}
