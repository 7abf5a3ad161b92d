using System;
using System.Collections.Generic;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.Data.IDAL.PullSDK
{
	/// <summary>
	/// 设备多卡开门表(multimcard)
	/// </summary>
	public interface IMultimCard : IDALBase<ObjMultimCard>
	{
	}
}
