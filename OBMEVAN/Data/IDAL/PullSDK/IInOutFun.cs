using System;
using System.Collections.Generic;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.Data.IDAL.PullSDK
{
	/// <summary>
	/// 设备联动表(InOutFun)
	/// </summary>
	public interface IInOutFun : IDALBase<ObjInOutFun>
	{
	}
}
