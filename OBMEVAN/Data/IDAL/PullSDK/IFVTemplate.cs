using System;
using System.Collections.Generic;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.Data.IDAL.PullSDK
{
	/// <summary>
	/// 设备指静脉模板表(fvtemplate)
	/// </summary>
	public interface IFVTemplate : IDALBase<ObjFVTemplate>
	{
	}
}
