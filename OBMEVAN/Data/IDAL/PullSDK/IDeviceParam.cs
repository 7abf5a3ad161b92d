using System;
using System.Collections.Generic;

namespace OBMEVAN.Data.IDAL.PullSDK
{
	/// <summary>
	/// 设备参数
	/// </summary>
	public interface IDeviceParam
	{
		/// <summary>
		/// 读取参数, itemNames 为逗号分隔的参数名
		/// </summary>
		int Get(string itemNames, out Dictionary<string, string> values);
		/// <summary>
		/// 设置参数
		/// </summary>
		int Set(Dictionary<string, string> values);
	}
}
