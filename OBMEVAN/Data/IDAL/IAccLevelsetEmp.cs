using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层AccLevelsetEmp
	/// </summary>
	public interface IAccLevelsetEmp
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
		void Add(List<AccLevelsetEmp> list);
		bool AccLevelsetEmp_Addnew(List<AccLevelsetEmp> list);
		int AddEx(AccLevelsetEmp model);
		/// <summary>
		/// 增加一条数据
		/// </summary>
		int Add(AccLevelsetEmp model);
		/// <summary>
		/// 更新一条数据
		/// </summary>
		bool Update(AccLevelsetEmp model);
		bool DeleteEmployee(int id);
		/// <summary>
		/// 删除一条数据
		/// </summary>
		bool DeleteByAcclevelsetID(int id);
		bool Delete(int id);
		/// <summary>
		/// 批量删除数据
		/// </summary>
		bool DeleteList(string idlist);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		AccLevelsetEmp DataConvert(DataRow dr);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		AccLevelsetEmp GetModel(int id);
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList(string strWhere);
		/// <summary>
		/// 初始化权限数据表
		/// </summary>
		void InitTable();
		void IsConnectDb(bool isConnect);
		Dictionary<int, List<int>> GetUserLevelsetIdDic();
		#endregion  成员方法
	}
}
