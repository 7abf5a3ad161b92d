using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层DevCmds
	/// </summary>
	public interface IDevCmds
	{
		#region  成员方法
		///  <summary>
		/// 得到最大ID
		/// </summary>
		int GetMaxId();
		bool Exists(int id);
		/// <summary>
		/// 增加一条数据
		/// </summary>
		void Add(DevCmds model);
		void AddEx(DevCmds model);
		/// <summary>
		/// 增加一批数据
		/// </summary>
		/// <returns>返回成功插入的数据条数</returns>
		int Add(List<DevCmds> modelList);
		/// <summary>
		/// 更新一条数据
		/// </summary>
		bool Update(DevCmds model);
		/// <summary>
		/// sDK cmd
		/// </summary>
		bool UpdateEx(DevCmds model);
		/// <summary>
		/// 更新数据状态
		/// </summary>
		int UpdateStatus(int status, string strWhere);
		/// <summary>
		/// 删除一条数据
		/// </summary>
		bool Delete(int id);
		/// <summary>
		/// 批量删除数据
		/// </summary>
		bool DeleteList(string idlist);
		/// <summary>
		/// 根据机器序号批量删除命令
		/// </summary>
		int DeleteByMachineId(string idList);
		DevCmds DataConvert(DataRow dr);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		DevCmds GetModel(int id);
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList(string strWhere);
		/// <summary>
		///	清空表
		/// </summary>
		void InitTable();
		/// <summary>
		/// 清除过期数据
		/// </summary>
		void Clear();
		/// <summary>
		/// 获得数据总记录条数
		/// </summary>
		long GetCount(string strWhere);
		#endregion  成员方法
	}
}
