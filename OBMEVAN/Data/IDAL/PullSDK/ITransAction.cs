using System;
using System.Collections.Generic;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.Data.IDAL.PullSDK
{
	/// <summary>
	/// 设备出入记录表(TransAction)
	/// </summary>
	public interface ITransAction : IDALBase<ObjTransAction>
	{
	}
}
