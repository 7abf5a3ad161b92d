using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层BioTemplate
	/// </summary>
	public interface IBioTemplate
	{
		#region  成员方法
		/// <summary>
		/// 增加一条数据
		/// </summary>
		int Add(BioTemplate model);
		int Add(List<BioTemplate> list);
		bool Update(BioTemplate model);
		int Update(List<BioTemplate> list);
		/// <summary>
		/// 删除一条数据
		/// </summary>
		bool Delete(int ID);
		int DeleteList(List<int> list);
		int DeleteUserIDList(List<int> list);
		int DeletePinList(List<string> list);
		/// <summary>
		/// 清空指纹
		/// </summary>
		int InitTable();
		/// <summary>
		/// 获取最大ID
		/// </summary>
		int GetMaxId();
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		bool Exists(int ID);
		/// <summary>
		/// 是否有重复的记录
		/// </summary>
		bool Exists(string BadgeNumber, int BioType, string Version, int TemplateNO, int TemplateNOIndex, int ID);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		BioTemplate GetModel(int ID);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		BioTemplate DataRowToModel(DataRow row);
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList(string strWhere);
		int GetRecordCount(string strWhere);
		/// <summary>
		/// 获得指定字段
		/// </summary>
		DataTable GetFields(string Fields, string strWhere);
		/// <summary>
		/// 获得各人员指定生物类型的模版数量
		/// </summary>
		/// <returns>以用户Id为键的模版数量</returns>
		Dictionary<int, int> GetUserId_BioTemplateCountDic(BioTemplateType BioType, string Version);
		/// <summary>
		/// 获得各人员指定生物类型的模版数量Pin索引 2014-04-14 添加
		/// </summary>
		/// <returns>以人员编号为键的模版数量</returns>
		Dictionary<string, int> GetUserPin_BioTemplateCountDic(BioTemplateType BioType, string Version);
		/// <summary>
		/// 获得指定字段 2014-04-14 添加
		/// </summary>
		DataTable GetFields(string SqlStatements);
		#endregion  成员方法
	}
}
