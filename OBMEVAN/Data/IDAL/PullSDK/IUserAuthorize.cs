using System;
using System.Collections.Generic;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.Data.IDAL.PullSDK
{
	/// <summary>
	/// 设备门禁权限表(UserAuthorize)
	/// </summary>
	public interface IUserAuthorize : IDALBase<ObjUserAuthorize>
	{
	}
}
