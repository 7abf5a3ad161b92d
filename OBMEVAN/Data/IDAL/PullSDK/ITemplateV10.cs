using System;
using System.Collections.Generic;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.Data.IDAL.PullSDK
{
	/// <summary>
	/// 设备10.0指纹模板表(templatev10)
	/// </summary>
	public interface ITemplateV10 : IDALBase<ObjTemplateV10>
	{
	}
}
