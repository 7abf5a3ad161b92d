using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层CheckInOut
	/// </summary>
	public interface ICheckInOut
	{
		#region  成员方法
		/// <summary>
		/// 得到最大ID
		/// </summary>
		int GetMaxId();
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		bool Exists(int USERID);
		/// <summary>
		/// 增加一条数据
		/// </summary>
		int Add(CheckInOut model);
		/// <summary>
		/// 增加一批数据
		/// </summary>
		int Add(List<CheckInOut> list, out List<CheckInOut> lstCheckInOut);
		/// <summary>
		/// 更新一条数据
		/// </summary>
		bool Update(CheckInOut model);
		/// <summary>
		/// 删除一条数据
		/// </summary>
		bool Delete(int USERID);
		/// <summary>
		/// 批量删除数据
		/// </summary>
		bool DeleteList(string USERIDlist);
		/// <summary>
		/// 数据行转化成列
		/// </summary>
		CheckInOut DataConvert(DataRow dr);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		CheckInOut GetModel(int USERID);
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList(string strWhere);
		void InitTable();
		#endregion  成员方法
	}
}
