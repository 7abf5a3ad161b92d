using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层UserInfo
	/// </summary>
	public interface IUserInfo
	{
		#region  成员方法
		int GetMaxId();
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		bool Exists(int USERID);
		/// <summary>
		/// 判断编号是否已存在
		/// </summary>
		bool ExistsBadgenumber(string number);
		/// <summary>
		/// 判断身份证号码是否已存在
		/// </summary>
		bool ExistsIdentitycard(string IDnumber);
		/// <summary>
		/// 判断CardNo是否已存在
		/// </summary>
		bool ExistsCardNo(string cardno);
		/// <summary>
		/// 得到人员
		/// </summary>
		int GetUserID(string number);
		/// <summary>
		/// 判断部门是否被员工使用
		/// </summary>
		bool ExistsDept(int deptID);
		/// <summary>
		/// ADODBBulkAdd
		/// </summary>
		int Add(List<UserInfo> list);
		/// <summary>
		/// 增加一条数据
		/// </summary>
		int Add(UserInfo model);
		/// <summary>
		/// 分配多个人员给指定的组
		/// </summary>
		void AddMutilGroup(int groupid, string userIDlist);
		/// <summary>
		/// 批量从指定组删除
		/// </summary>
		void DelMutilGroup(int groupid);
		/// <summary>
		/// 批量从指定组中删除
		/// </summary>
		void DelMutilGroup(string userIDlist);
		/// <summary>
		/// 更新一条数据
		/// </summary>
		bool Update(UserInfo model);
		bool Update(List<UserInfo> list);
		/// <summary>
		/// 修改指定条件的记录
		/// </summary>
		/// <param name="FieldValues">字段/值,多个用逗号分开</param>
		/// <param name="filter">过滤条件，必须要有，如果修改符合指定条件的所有值，则传入“1=1”</param>
		int UpdateFields(string FieldValues, string filter);
		/// <summary>
		/// 人员组删除后的修改人员组ID
		/// </summary>
		void DeleteGroupID(int groupId);
		void DeleteGroupID();
		/// <summary>
		/// 删除一条数据
		/// </summary>
		bool Delete(int USERID);
		/// <summary>
		/// 批量删除数据
		/// </summary>
		bool DeleteList(string USERIDlist);
		/// <summary>
		/// 数据转换（OBMEVAN.Data.IDAL专用）
		/// </summary>
		UserInfo DataConvert(DataRow dr);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		UserInfo GetModel(int USERID);
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList(string strWhere,bool WithPhoto = false);
		/// <summary>
		/// 获得前几行数据
		/// </summary>
		DataSet GetList(int Top, string strWhere, string filedOrder);
		/// <summary>
		/// 获取人员编号与人员编号的映射关系
		/// </summary>
		Dictionary<string, int> GetBadgenumber_UserIdDic(string sqlWhere);
		Dictionary<int, string> GetUserId_BadgenumberDic(string sqlWhere);
		/// <summary>
		/// 删除USERINFO表中所有信息
		/// </summary>
		void InitTable();
		#endregion  成员方法
	}
}
