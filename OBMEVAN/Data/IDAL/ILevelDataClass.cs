using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层LevelDataClass
	/// </summary>
	public interface ILevelDataClass
	{
		#region  成员方法
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList();
		#endregion  成员方法
	}
}
