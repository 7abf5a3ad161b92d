using System;
using System.Collections.Generic;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.Data.IDAL.PullSDK
{
	/// <summary>
	/// 设备用户表(user)
	/// </summary>
	public interface IUser : IDALBase<ObjUser>
	{
	}
}
