using System;
using System.Collections.Generic;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.Data.IDAL.PullSDK
{
	/// <summary>
	/// 设备时间段表(timezone)
	/// </summary>
	public interface ITimeZone : IDALBase<ObjTimeZone>
	{
	}
}
