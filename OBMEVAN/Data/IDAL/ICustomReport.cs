using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层CustomReport
	/// </summary>
	public interface ICustomReport
	{
		#region  成员方法
		/// <summary>
		/// 得到最大ID
		/// </summary>
		int GetMaxId();
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		bool Exists(int Id);
		/// <summary>
		/// 增加一条数据
		/// </summary>
		int Add(CustomReport model);
		/// <summary>
		/// 更新一条数据
		/// </summary>
		bool Update(CustomReport model);
		/// <summary>
		/// 删除一条数据
		/// </summary>
		bool Delete(int Id);
		/// <summary>
		/// 批量删除数据
		/// </summary>
		bool DeleteList(string Idlist);
		CustomReport DataConvert(DataRow dr);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		CustomReport GetModel(int Id);
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList(string strWhere);
		void InitTable();
		#endregion  成员方法
	}
}
