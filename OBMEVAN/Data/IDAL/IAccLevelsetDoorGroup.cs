using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层AccLevelsetDoorGroup
	/// </summary>
	public interface IAccLevelsetDoorGroup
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
		int Add(AccLevelsetDoorGroup model);
		/// <summary>
		/// 更新一条数据
		/// </summary>
		bool Update(AccLevelsetDoorGroup model);
		/// <summary>
		/// 删除一条数据
		/// </summary>
		bool Delete(int id);
		/// <summary>
		/// 删除符合条件的数据
		/// </summary>
		bool DeleteByAcclevelsetID(int id);
		/// <summary>
		/// 删除符合条件的数据
		/// </summary>
		bool DeleteByDoorID(int id);
		/// <summary>
		/// 批量删除数据
		/// </summary>
		bool DeleteList(string idlist);
		/// <summary>
		/// 数据DataRow转换为model
		/// </summary>
		AccLevelsetDoorGroup DataConvert(DataRow dr);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		AccLevelsetDoorGroup GetModel(int id);
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList(string strWhere);
		/// <summary>
		/// 获取每个权限组包含的设备EquipmentID
		/// </summary>
		Dictionary<int, List<int>> GetLevelsetMachineIdDic();
		void InitTable();
		/// <summary>
		/// 批量添加
		/// </summary>
		bool AccLevelsetDoorGroup_Addnew(List<AccLevelsetDoorGroup> list);
		#endregion  成员方法
	}
}
