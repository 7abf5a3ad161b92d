using System;
using System.Collections.Generic;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.Data.IDAL.PullSDK
{
	/// <summary>
	/// 设备首卡开门表(firstcard)
	/// </summary>
	public interface IFirstCard : IDALBase<ObjFirstCard>
	{
	}
}
