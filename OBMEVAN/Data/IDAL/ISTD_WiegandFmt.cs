using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层STD_WiegandFmt
	/// </summary>
	public interface ISTD_WiegandFmt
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
		/// 根据DoorId是否存在该记录
		/// </summary>
		/// <param name="DoorId"></param>
		/// <returns></returns>
		bool ExistsDoorId(int DoorId);
		/// <summary>
		/// 增加一条数据
		/// </summary>
		int Add(STD_WiegandFmt model);
		/// <summary>
		/// 更新一条数据
		/// </summary>
		bool Update(STD_WiegandFmt model);
		/// <summary>
		/// 删除一条数据
		/// </summary>
		bool Delete(int id);
		/// <summary>
		/// 批量删除数据
		/// </summary>
		bool DeleteList(string idlist);
		/// <summary>
		/// 转化一个DataRow为一个对象
		/// </summary>
		STD_WiegandFmt DataConvert(DataRow dr);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		STD_WiegandFmt GetModel(int id);
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList(string strWhere);
		/// <summary>
		/// 初始化韦根格式
		/// </summary>
		void InitTable();
		#endregion  成员方法
	}
}
