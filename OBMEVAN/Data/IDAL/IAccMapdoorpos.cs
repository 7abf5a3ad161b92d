using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层AccMapdoorpos
	/// </summary>
	public interface IAccMapdoorpos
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
		/// 增加一条数据
		/// </summary>
		int Add(AccMapdoorpos model);
		/// <summary>
		/// 更新一条数据
		/// </summary>
		bool Update(AccMapdoorpos model);
		/// <summary>
		/// 删除一条数据
		/// </summary>
		bool Delete(int id);
		/// <summary>
		/// 删除一条或多条数据
		/// </summary>
		bool DeleteByDoorID(int id);
		/// <summary>
		/// 删除一条或多条数据
		/// </summary>
		bool DeleteByMapID(int id);
		/// <summary>
		/// 删除一条或多条数据
		/// </summary>
		bool DeleteList(string idlist);
		/// <summary>
		/// 数据转换
		/// </summary>
		/// <param name="dr">实体类</param>
		AccMapdoorpos DataConvert(DataRow dr);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		AccMapdoorpos GetModel(int id);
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
