using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层AccMorecardset
	/// </summary>
	public interface IAccMorecardset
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
		bool Exists(string name);
		/// <summary>
		/// 增加一条数据
		/// </summary>
		int Add(AccMorecardset model);
		/// <summary>
		/// 更新一条数据
		/// </summary>
		bool Update(AccMorecardset model);
		/// <summary>
		/// 删除一条数据
		/// </summary>
		bool Delete(int id);
		/// <summary>
		/// 批量删除数据
		/// </summary>
		bool DeleteList(string idlist);
		/// <summary>
		/// 得到一个对象实体 DataRow转换为Model
		/// </summary>
		AccMorecardset DataConvert(System.Data.DataRow dr);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		AccMorecardset GetModel(int id);
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList(string strWhere);
		void InitTable();
		#endregion  成员方法
	}
}
