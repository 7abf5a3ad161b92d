using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层AccAuxiliary
	/// </summary>
	public interface IAccAuxiliary
	{
		#region  成员方法
		/// <summary>
		/// 取当前数据库最大的Column值
		/// </summary>
		int GetMaxId();
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		bool Exists(int ID);
		/// <summary>
		/// 增加一条数据
		/// </summary>
		int Add(AccAuxiliary model);
		/// <summary>
		/// 更新一条数据
		/// </summary>
		bool Update(AccAuxiliary model);
		/// <summary>
		/// 删除一条数据
		/// </summary>
		bool Delete(int ID);
		/// <summary>
		/// 批量删除数据
		/// </summary>
		bool DeleteList(string IDlist);
		/// <summary>
		/// 删除数据
		/// </summary>
		bool DeleteByMachineIdList(string strIDs);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		AccAuxiliary DataConvert(DataRow dr);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		AccAuxiliary GetModel(int ID);
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList(string strWhere);
		void InitTable();
		#endregion  成员方法
	}
}
