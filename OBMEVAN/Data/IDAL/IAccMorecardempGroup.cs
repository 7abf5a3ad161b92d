using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层AccMorecardempGroup
	/// </summary>
	public interface IAccMorecardempGroup
	{
		#region  成员方法
		/// <summary>
		/// 最大编号
		/// </summary>
		/// <returns></returns>
		int GetMaxId();
		/// <summary>
		/// 检测是否存在
		/// </summary>
		/// <returns></returns>
		int Search(string strdata);
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		bool Exists(int id);
		bool Exists(string name);
		/// <summary>
		/// 增加一条数据
		/// </summary>
		int Add(AccMorecardempGroup model);
		/// <summary>
		/// 更新一条数据
		/// </summary>
		bool Update(AccMorecardempGroup model);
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
		AccMorecardempGroup DataConvert(DataRow dr);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		AccMorecardempGroup GetModel(int id);
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList(string strWhere);
		void InitTable();
		#endregion  成员方法
	}
}
