using System;
using System.Collections.Generic;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.Data.IDAL.PullSDK
{
	/// <summary>
	/// 设备节假日表(holiday)
	/// </summary>
	public interface IHoliday : IDALBase<ObjHoliday>
	{
	}
}
