/*
 * Reads and writes named device parameters through the device server inherited from BaseServer.
 * Get sends a comma-separated list of names and parses the reply into a name-to-value map. Set
 * joins a map into one comma-separated name=value string and sends it in a single call.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace OBMEVAN.MachinesManager.Data
{
    /// <summary>
    /// 设备参数DAL
    /// </summary>
    public class DeviceParamDal : BaseServer, OBMEVAN.Data.IDAL.PullSDK.IDeviceParam
    {
        /// <summary>
        /// Returned both for rejected input and for any caught exception, so this value alone does
        /// not say which of the two happened.
        /// </summary>
        private int m_errorNo = -999;

        /// <summary>
        /// Reads and writes the device's parameters.
        /// </summary>
        public DeviceParamDal(OBMEVAN.Framework.IApplication ia)
            : base(ia)
        {
        }

        /// <summary>
        /// 读取参数, itemNames 为逗号分隔的参数名
        /// </summary>
        public int Get(string itemNames, out Dictionary<string, string> values)
        {
            values = new Dictionary<string, string>();
            try
            {
                byte[] buffer = new byte[64 * 1024];
                int ret = m_devServer.GetDeviceParam(ref buffer[0], buffer.Length, itemNames);
                // On a negative result, values stays the empty map created above and the device
                // code is returned unchanged.
                if (ret < 0)
                {
                    return ret;
                }
                buffer = Utils.DataConvert.GetDataBuffer(buffer, false, "\r\n");
                // 设备返回 "name=value,name=value"
                string[] items = Encoding.Default.GetString(buffer).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                foreach (string item in items)
                {
                    // The item is split only at its first '='. For the reply "A=1,B=x=y,C", A gets
                    // "1" and B gets "x=y". C has no '=' and is skipped, as is an item that starts
                    // with '=' (pos 0). A repeated name keeps its last value.
                    int pos = item.IndexOf('=');
                    if (pos > 0)
                    {
                        values[item.Substring(0, pos)] = item.Substring(pos + 1);
                    }
                }
                return ret;
            }
            catch { return m_errorNo; }
        }

        /// <summary>
        /// 设置参数
        /// </summary>
        public int Set(Dictionary<string, string> values)
        {
            if (values == null || values.Count <= 0)
            {
                return m_errorNo;
            }
            StringBuilder Sb = new StringBuilder();
            foreach (KeyValuePair<string, string> item in values)
            {
                // Pairs are joined with commas in the dictionary's enumeration order, so {A:1,
                // B:2} becomes "A=1,B=2".
                Sb.Append((Sb.Length > 0 ? "," : "") + item.Key + "=" + item.Value);
            }
            try
            {
                int ret = m_devServer.SetDeviceParam(Sb.ToString());
                return ret;
            }
            catch { return m_errorNo; }
        }
    }
}
