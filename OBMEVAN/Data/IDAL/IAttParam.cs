using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层AttParam
	/// </summary>
	public interface IAttParam
	{
		#region  成员方法
		/// <summary>
		/// 是否存在记录
		/// </summary>
		/// <param name="PARANAME">参数名称</param>
		bool Exists(string PARANAME);
		/// <summary>
		/// 增加一条数据
		/// </summary>
		void Add(AttParam model);
		/// <summary>
		/// 更新一条数据
		/// </summary>
		bool Update(AttParam model);
		/// <summary>
		/// 删除一条数据
		/// </summary>
		bool Delete(string PARANAME);
		/// <summary>
		/// 批量删除数据
		/// </summary>
		bool DeleteList(string PARANAMElist);
		/// <summary>
		/// 转化一个DataRow为一个对象
		/// </summary>
		AttParam DataConvert(DataRow dr);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		AttParam GetModel(string PARANAME);
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList(string strWhere);
		#endregion  成员方法
	}
}
