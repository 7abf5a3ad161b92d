using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层AccMorecardGroup
	/// </summary>
	public interface IAccMorecardGroup
	{
		#region  成员方法
		/// <summary>
		/// 得到最大ID
		/// </summary>
		int GetMaxId();
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		bool Exists(string id);
		/// <summary>
		/// 增加一条数据
		/// </summary>
		int Add(AccMorecardGroup model);
		/// <summary>
		/// 更新一条数据
		/// </summary>
		bool Update(AccMorecardGroup model);
		/// <summary>
		/// 删除一条数据
		/// </summary>
		bool Delete(string id);
		/// <summary>
		/// 删除某组合的所有开门人员
		/// </summary>
		bool DeleteByCmbID(int cmbid);
		/// <summary>
		/// 删除某组的开门组合
		/// </summary>
		bool DeleteByGroupID(int groupid);
		/// <summary>
		/// 删除某组的开门组合
		/// </summary>
		bool DeleteByGroupAndcmbID(int cmbid,int groupid);
		/// <summary>
		/// 批量删除数据
		/// </summary>
		bool DeleteEx(string strwhere);
		/// <summary>
		/// 批量删除数据
		/// </summary>
		bool DeleteList(string idlist);
		/// <summary>
		/// 数据库表字段与类成员赋值对照转换
		/// </summary>
		/// <param name="dr">数据库单条数据临时存储</param>
		/// <returns></returns>
		AccMorecardGroup DataConvert(DataRow dr);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		AccMorecardGroup GetModel(string id);
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList(string strWhere);
		/// <summary>
		/// 初始化表
		/// </summary>
		void InitTable();
		/// <summary>
		/// 得到表字段
		/// </summary>
		DataTable GetFields(string Fields, string strWhere);
		#endregion  成员方法
	}
}
