using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.IDAL
{
	/// <summary>
	/// 接口层FaceTemp
	/// </summary>
	public interface IFaceTemp
	{
		#region  成员方法
		int GetMaxId();
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		bool Exists(int TEMPLATEID);
		/// <summary>
		/// 增加一条数据
		/// </summary>
		int Add(FaceTemp model);
		/// <summary>
		/// 删除一条数据
		/// </summary>
		bool Delete(int TEMPLATEID);
		/// <summary>
		/// 批量删除数据
		/// </summary>
		bool DeleteList(string strWhere);
		bool DeleteByPinList(string PinList);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		FaceTemp DataConvert(DataRow dr);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		FaceTemp GetModel(int TEMPLATEID);
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList(string strWhere);
		/// <summary>
		/// 获得每个人员对应的人脸模板个数
		/// Key: UserNo,人员号码
		/// Value:FaceTemlpateCount,人员拥有的人脸数量
		/// 注意：该方法不会剔除ID不存在的记录，需由调用方剔除
		/// </summary>
		/// <param name="Filter">查询条件</param>
		/// <returns></returns>
		Dictionary<int, int> GetUserId_FaceTempCountDic(string Filter);
		/// <summary>
		/// 清空表
		/// </summary>
		void InitTable();
		/// <summary>
		/// 获得每个人员对应的人脸模板Id及人脸索引
		/// Key: Pin,人员号
		/// Value: Dictionary  Key:TemplateId,模板Id Value:FaceId,人脸索引
		/// </summary>
		/// <returns></returns>
		Dictionary<int, Dictionary<int, int>> GetPIN_FaceIdDic();
		DataTable GetFields(string Fields, string strWhere);
		#endregion  成员方法
	}
}
