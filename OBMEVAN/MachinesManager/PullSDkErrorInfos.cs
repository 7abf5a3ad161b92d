/*
 * Turns PullSDK error codes into readable Chinese text for messages and logs. The table is fixed
 * when the class loads, and GetInfo is the only way in, so a new code only needs a new entry in
 * m_infos.
 */
using System;
using System.Collections.Generic;

namespace OBMEVAN.MachinesManager
{
    /// <summary>
    /// PullSDK(plcommpro.dll)错误码说明
    /// </summary>
    public class PullSDkErrorInfos
    {
        private static readonly Dictionary<int, string> m_infos = new Dictionary<int, string>()
        {
            { -1, "未连接设备" },
            { -2, "设备上没有该数据表" },
            { -3, "设备上没有该字段或参数" },
            { -4, "缓冲区不足" },
            { -5, "参数错误" },
            { -6, "连接失败(参数或通讯密码错误)" },
            { -7, "门或辅助输出编号超出范围" },
            { -8, "数据文件与行描述的表不符" },
            { -9, "设备上没有该文件" },
            { -17, "数据文件不存在" },
            { -999, "设备服务未初始化或调用失败" },
        };

        /// <summary>
        /// 取得错误码的说明
        /// </summary>
        public static string GetInfo(int errorNo)
        {
            string info;
            if (m_infos.TryGetValue(errorNo, out info))
            {
                // A known code keeps its number after the text, so -4 gives "缓冲区不足(-4)".
                return string.Format("{0}({1})", info, errorNo);
            }
            // An unlisted code still returns text, never null, so -10 gives "未知错误(-10)" and
            // callers can log it directly.
            return string.Format("未知错误({0})", errorNo);
        }
    }
}
