using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层AccReader
	/// </summary>
	public interface IAccReader
	{
		#region  成员方法
		/// <summary>
		/// 得到最大编号
		/// </summary>
		/// <returns></returns>
		int GetMaxId();
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		bool Exists(int ID);
		/// <summary>
		/// 增加一条数据
		/// </summary>
		int Add(AccReader model);
		/// <summary>
		/// 更新一条数据
		/// </summary>
		bool Update(AccReader model);
		/// <summary>
		/// 删除一条数据
		/// </summary>
		bool Delete(int ID);
		/// <summary>
		/// 批量删除数据
		/// </summary>
		bool DeleteList(string IDlist);
		/// <summary>
		/// 批量删除数据
		/// </summary>
		bool DeleteByDoorIdList(string strIDs);
		/// <summary>
		/// 数据DataRow转换为model
		/// </summary>
		AccReader DataConvert(DataRow dr);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		AccReader GetModel(int ID);
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList(string strWhere);
		/// <summary>
		/// 初始化表
		/// </summary>
		void InitTable();
		#endregion  成员方法
	}
}
