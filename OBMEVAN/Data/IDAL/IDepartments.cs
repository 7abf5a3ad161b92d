using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层Departments
	/// </summary>
	public interface IDepartments
	{
		#region  成员方法
		/// <summary>
		/// 自动增长－得到一个对象实体的最大编号
		/// </summary>
		int GetMaxId();
		bool Exists(int DEPTID);
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		bool ExistsDeptName(string name);
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		bool ExistsCode(string code);
		/// <summary>
		/// 增加一条数据
		/// </summary>
		int Add(Departments model);
		/// <summary>
		/// 更新一条数据
		/// </summary>
		bool Update(Departments model);
		/// <summary>
		/// 删除一条数据
		/// </summary>
		bool Delete(int DEPTID);
		/// <summary>
		/// 批量删除数据
		/// </summary>
		bool DeleteList(string DEPTIDlist);
		/// <summary>
		/// 数据转换
		/// </summary>
		/// <param name="dr"></param>
		/// <returns></returns>
		Departments DataConvert(DataRow dr);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		Departments GetModel(int DEPTID);
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList(string strWhere);
		string GetDptCode(int DEPTID);
		void InitTable();
		#endregion  成员方法
	}
}
