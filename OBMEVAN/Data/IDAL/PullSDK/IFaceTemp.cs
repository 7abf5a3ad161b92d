using System;
using System.Collections.Generic;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.Data.IDAL.PullSDK
{
	/// <summary>
	/// 设备面部模板表(ssrface7)
	/// </summary>
	public interface IFaceTemp : IDALBase<ObjFaceTemp>
	{
	}
}
