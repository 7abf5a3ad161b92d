using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层PersonnelIssuecard
	/// </summary>
	public interface IPersonnelIssuecard
	{
		#region  成员方法
		/// <summary>
		/// 得到最大ID
		/// </summary>
		int GetMaxId();
		bool ExistsCard(string cardNO);
		/// <summary>
		/// 查询ID
		/// </summary>
		int Search(int userID);
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		bool Exists(int id);
		/// <summary>
		/// 增加一条数据
		/// </summary>
		int Add(PersonnelIssuecard model);
		/// <summary>
		/// 添加记录集
		/// </summary>
		int Add(List<PersonnelIssuecard> mList);
		/// <summary>
		/// 添加记录集
		/// </summary>
		int AddEx(List<PersonnelIssuecard> mList);
		/// <summary>
		/// 更新一条数据
		/// </summary>
		bool Update(PersonnelIssuecard model);
		/// <summary>
		/// 删除一条数据
		/// </summary>
		bool DeleteByUserId(int userID);
		/// <summary>
		/// 删除一条数据
		/// </summary>
		bool Delete(int id);
		/// <summary>
		/// 批量删除数据
		/// </summary>
		bool DeleteList(string idlist);
		/// <summary>
		/// 批量删除数据
		/// </summary>
		bool DeleteListByUserIDs(string idlist);
		PersonnelIssuecard DataConvert(DataRow dr);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		PersonnelIssuecard GetModel(int id);
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList(string strWhere);
		void InitTable();
		#endregion  成员方法
	}
}
