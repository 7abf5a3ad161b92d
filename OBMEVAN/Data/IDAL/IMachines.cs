using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层Machines
	/// </summary>
	public interface IMachines
	{
		#region  成员方法
		/// <summary>
		/// 得到最大ID
		/// </summary>
		/// <returns></returns>
		int GetMaxId();
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		bool Exists(int ID);
		/// <summary>
		/// 考勤机个数
		/// </summary>
		/// <param name="strWhere"></param>
		/// <returns></returns>
		int MachineCount(string strWhere);
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		bool Exists(string name, string filter = "");
		bool ExistsDevice(string device, string filter = "");
		bool ExistsIP(string ip, string filter = "");
		bool ExistsRS485(int rs485, string filter = "");
		bool ExistsRS485(int rs485,int SerialPort, string filter = "");
		bool ExistsArea(string areaID);
		/// <summary>
		/// 增加一条数据
		/// </summary>
		int Add(Machines model);
		/// <summary>
		/// 更新一条数据
		/// </summary>
		bool Update(Machines model);
		/// <summary>
		/// 删除一条数据
		/// </summary>
		bool Delete(int ID);
		/// <summary>
		/// 批量删除数据
		/// </summary>
		bool DeleteList(string IDlist);
		Machines DataConvert(DataRow dr);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		Machines GetModel(int ID);
		DataSet GetList(string strWhere);
		DataSet GetList(int Top, string strWhere, string filedOrder);
		void InitTable();
		#endregion  成员方法
	}
}
