using System;
using System.Collections.Generic;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.Data.IDAL.PullSDK
{
	/// <summary>
	/// 设备生物模板表(biotemplate)
	/// </summary>
	public interface IBioTemplate : IDALBase<ObjBioTemplate>
	{
		/// <summary>
		/// 按过滤条件获取某一类型的模板
		/// </summary>
		List<ObjBioTemplate> GetList(string filter, string options, BioTemplateType bioType, ref int ret);
	}
}
