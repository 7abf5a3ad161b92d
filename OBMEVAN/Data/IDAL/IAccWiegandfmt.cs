using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层AccWiegandfmt
	/// </summary>
	public interface IAccWiegandfmt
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
		/// 是否存在该记录
		/// </summary>
		bool Exists(string wiegand_name);
		/// <summary>
		/// 增加一条数据
		/// </summary>
		int Add(AccWiegandfmt model);
		/// <summary>
		/// 更新一条数据
		/// </summary>
		bool Update(AccWiegandfmt model);
		/// <summary>
		/// 删除一条数据
		/// </summary>
		bool Delete(int id);
		/// <summary>
		/// 批量删除数据
		/// </summary>
		bool DeleteList(string idlist);
		/// <summary>
		/// 数据行转化成列
		/// </summary>
		AccWiegandfmt DataConvert(DataRow dr);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		AccWiegandfmt GetModel(int id);
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList(string strWhere);
		void InitTable();
		#endregion  成员方法
	}
}
