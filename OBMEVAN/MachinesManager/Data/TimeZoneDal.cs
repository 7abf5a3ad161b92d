/*
 * Maps ObjTimeZone records to and from the device's "timezone" table through the inherited
 * m_devServer. Writes turn each record into tab-separated Name=Value pairs, one record per
 * CRLF-terminated line, and send the text through SetDeviceData. Deletes build TimezoneId=...
 * filter lines for DeleteDeviceData, and an empty filter clears the whole table. Reads go through
 * the base GetList with this table name and keep only entries that are ObjTimeZone. The count, add
 * and delete methods report null or empty input and any thrown exception as -999 from m_errorNo;
 * otherwise the device server's int result is passed back unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace OBMEVAN.MachinesManager.Data
{
    /// <summary>
    /// 时间段DAL
    /// </summary>
    public class TimeZoneDal : BaseServer, OBMEVAN.Data.IDAL.PullSDK.ITimeZone
    {
        /// <summary>
        /// Result for every local failure: null or empty input, an empty delete filter, or an
        /// exception from a device server call. DevServer uses the same -999 for "not connected",
        /// so the number alone does not tell these cases apart.
        /// </summary>
        private int m_errorNo = -999;
        /// <summary>
        /// Table name sent with every read, count, write and delete call, so every method here acts
        /// only on this table.
        /// </summary>
        private string tableName = "timezone";

        /// <summary>
        /// Reads and writes the timezone table of the device.
        /// </summary>
        public TimeZoneDal(OBMEVAN.Framework.IApplication ia)
            : base(ia)
        {
        }

        /// <summary>
        /// 内部读写生成新的时间段记录
        /// </summary>
        public int Add(OBMEVAN.Data.Model.PullSDK.ObjTimeZone model)
        {
            // A null model throws NullReferenceException while the text is built, and the catch
            // turns that into m_errorNo.
            try
            {
                // One record of 31 fields: TimezoneId, then three time slots for each day from
                // Sunday to Saturday, then three each for Hol1, Hol2 and Hol3. They are written as
                // Name=Value, joined by tabs, with no trailing separator.
                StringBuilder Sb = new StringBuilder();
                Sb.Append("TimezoneId=" + model.TimezoneId + "\t");
                Sb.Append("SunTime1=" + model.SunTime1 + "\t");
                Sb.Append("SunTime2=" + model.SunTime2 + "\t");
                Sb.Append("SunTime3=" + model.SunTime3 + "\t");
                Sb.Append("MonTime1=" + model.MonTime1 + "\t");
                Sb.Append("MonTime2=" + model.MonTime2 + "\t");
                Sb.Append("MonTime3=" + model.MonTime3 + "\t");
                Sb.Append("TueTime1=" + model.TueTime1 + "\t");
                Sb.Append("TueTime2=" + model.TueTime2 + "\t");
                Sb.Append("TueTime3=" + model.TueTime3 + "\t");
                Sb.Append("WedTime1=" + model.WedTime1 + "\t");
                Sb.Append("WedTime2=" + model.WedTime2 + "\t");
                Sb.Append("WedTime3=" + model.WedTime3 + "\t");
                Sb.Append("ThuTime1=" + model.ThuTime1 + "\t");
                Sb.Append("ThuTime2=" + model.ThuTime2 + "\t");
                Sb.Append("ThuTime3=" + model.ThuTime3 + "\t");
                Sb.Append("FriTime1=" + model.FriTime1 + "\t");
                Sb.Append("FriTime2=" + model.FriTime2 + "\t");
                Sb.Append("FriTime3=" + model.FriTime3 + "\t");
                Sb.Append("SatTime1=" + model.SatTime1 + "\t");
                Sb.Append("SatTime2=" + model.SatTime2 + "\t");
                Sb.Append("SatTime3=" + model.SatTime3 + "\t");
                Sb.Append("Hol1Time1=" + model.Hol1Time1 + "\t");
                Sb.Append("Hol1Time2=" + model.Hol1Time2 + "\t");
                Sb.Append("Hol1Time3=" + model.Hol1Time3 + "\t");
                Sb.Append("Hol2Time1=" + model.Hol2Time1 + "\t");
                Sb.Append("Hol2Time2=" + model.Hol2Time2 + "\t");
                Sb.Append("Hol2Time3=" + model.Hol2Time3 + "\t");
                Sb.Append("Hol3Time1=" + model.Hol3Time1 + "\t");
                Sb.Append("Hol3Time2=" + model.Hol3Time2 + "\t");
                Sb.Append("Hol3Time3=" + model.Hol3Time3);
                // Sent with empty options, and the device server's return code is returned as is.
                int ret = m_devServer.SetDeviceData(tableName, Sb.ToString(), "");
                return ret;
            }
            catch { return m_errorNo; }
        }

        /// <summary>
        /// 内部读写生成新的时间段记录(一次写入整个列表)
        /// </summary>
        public int Add(List<OBMEVAN.Data.Model.PullSDK.ObjTimeZone> list)
        {
            // A null or empty list returns m_errorNo without calling the device.
            if (list != null && list.Count > 0)
            {
                OBMEVAN.Data.Model.PullSDK.ObjTimeZone modelTmp = null;

                try
                {
                    StringBuilder Sb = new StringBuilder();
                    // All records go into one string, so the device gets a single SetDeviceData
                    // call. For example, two models give
                    // "TimezoneId=1\t...Hol3Time3=a\r\nTimezoneId=2\t...Hol3Time3=b\r\n". A null
                    // entry throws inside the try, so nothing is sent and m_errorNo is returned.
                    for (int i = 0; i < list.Count; i++)
                    {
                        modelTmp = list[i];
                        Sb.Append("TimezoneId=" + modelTmp.TimezoneId + "\t");
                        Sb.Append("SunTime1=" + modelTmp.SunTime1 + "\t");
                        Sb.Append("SunTime2=" + modelTmp.SunTime2 + "\t");
                        Sb.Append("SunTime3=" + modelTmp.SunTime3 + "\t");
                        Sb.Append("MonTime1=" + modelTmp.MonTime1 + "\t");
                        Sb.Append("MonTime2=" + modelTmp.MonTime2 + "\t");
                        Sb.Append("MonTime3=" + modelTmp.MonTime3 + "\t");
                        Sb.Append("TueTime1=" + modelTmp.TueTime1 + "\t");
                        Sb.Append("TueTime2=" + modelTmp.TueTime2 + "\t");
                        Sb.Append("TueTime3=" + modelTmp.TueTime3 + "\t");
                        Sb.Append("WedTime1=" + modelTmp.WedTime1 + "\t");
                        Sb.Append("WedTime2=" + modelTmp.WedTime2 + "\t");
                        Sb.Append("WedTime3=" + modelTmp.WedTime3 + "\t");
                        Sb.Append("ThuTime1=" + modelTmp.ThuTime1 + "\t");
                        Sb.Append("ThuTime2=" + modelTmp.ThuTime2 + "\t");
                        Sb.Append("ThuTime3=" + modelTmp.ThuTime3 + "\t");
                        Sb.Append("FriTime1=" + modelTmp.FriTime1 + "\t");
                        Sb.Append("FriTime2=" + modelTmp.FriTime2 + "\t");
                        Sb.Append("FriTime3=" + modelTmp.FriTime3 + "\t");
                        Sb.Append("SatTime1=" + modelTmp.SatTime1 + "\t");
                        Sb.Append("SatTime2=" + modelTmp.SatTime2 + "\t");
                        Sb.Append("SatTime3=" + modelTmp.SatTime3 + "\t");
                        Sb.Append("Hol1Time1=" + modelTmp.Hol1Time1 + "\t");
                        Sb.Append("Hol1Time2=" + modelTmp.Hol1Time2 + "\t");
                        Sb.Append("Hol1Time3=" + modelTmp.Hol1Time3 + "\t");
                        Sb.Append("Hol2Time1=" + modelTmp.Hol2Time1 + "\t");
                        Sb.Append("Hol2Time2=" + modelTmp.Hol2Time2 + "\t");
                        Sb.Append("Hol2Time3=" + modelTmp.Hol2Time3 + "\t");
                        Sb.Append("Hol3Time1=" + modelTmp.Hol3Time1 + "\t");
                        Sb.Append("Hol3Time2=" + modelTmp.Hol3Time2 + "\t");
                        // Every record ends with CRLF, the last one included, unlike the
                        // single-record Add, which adds no terminator.
                        Sb.Append("Hol3Time3=" + modelTmp.Hol3Time3 + "\r\n");
                    }
                    int ret = m_devServer.SetDeviceData(tableName, Sb.ToString(), "");
                    return ret;
                }
                catch { return m_errorNo; }
            }
            else
                return m_errorNo;
        }

        /// <summary>
        /// 获取所有时间段记录的集合
        /// </summary>
        public List<OBMEVAN.Data.Model.PullSDK.ObjTimeZone> GetList(ref int ret)
        {
            // Empty filter and options select every record of the table.
            return GetList("", "", ref ret);
        }

        /// <summary>
        /// 根据过滤条件和选项得到时间段记录的集合
        /// </summary>
        /// <param name="filter">过滤条件</param>
        /// <param name="options">选项</param>
        public List<OBMEVAN.Data.Model.PullSDK.ObjTimeZone> GetList(string filter, string options, ref int ret)
        {
            // ret is filled by the base read and passed back through the ref parameter untouched.
            List<object> lstObj = GetList(filter, options, tableName, ref ret);
            // No rows, or a null result from the base read, give null rather than an empty list,
            // so callers must check for null.
            if (lstObj != null && lstObj.Count > 0)
            {
                List<OBMEVAN.Data.Model.PullSDK.ObjTimeZone> lst = new List<OBMEVAN.Data.Model.PullSDK.ObjTimeZone>();
                for (int i = 0; i < lstObj.Count; i++)
                {
                    // Entries that are not ObjTimeZone are dropped, so the result can be shorter
                    // than lstObj or even empty.
                    OBMEVAN.Data.Model.PullSDK.ObjTimeZone tempModel = lstObj[i] as OBMEVAN.Data.Model.PullSDK.ObjTimeZone;
                    if (tempModel != null)
                    {
                        lst.Add(tempModel);
                    }
                }
                return lst;
            }
            else
                return null;
        }

        /// <summary>
        /// Overrides the base member and returns a new, empty ObjTimeZone on every call.
        /// </summary>
        public override object GetModelEvent()
        {
            OBMEVAN.Data.Model.PullSDK.ObjTimeZone model = new OBMEVAN.Data.Model.PullSDK.ObjTimeZone();
            return model;
        }

        /// <summary>
        /// 检查所有记录的数目
        /// </summary>
        public int GetAllCount()
        {
            try
            {
                // Empty filter and options count the whole table. An exception maps to m_errorNo,
                // which is negative like a device error code.
                int count = m_devServer.GetDeviceDataCount(tableName, "", "");
                return count;
            }
            catch { return m_errorNo; }
        }

        /// <summary>
        /// 检查符合过滤条件的记录数目
        /// </summary>
        public int GetAllCount(string filter, string options)
        {
            try
            {
                // Filter and options reach the device unchanged. An empty filter counts
                // everything, as the parameterless overload does.
                int count = m_devServer.GetDeviceDataCount(tableName, filter, options);
                return count;
            }
            catch { return m_errorNo; }
        }

        /// <summary>
        /// 内部读写删除时间段记录
        /// </summary>
        public int Delete(OBMEVAN.Data.Model.PullSDK.ObjTimeZone model)
        {
            // A null model returns m_errorNo before any filter is built, so nothing is sent to the
            // device.
            if (model != null)
            {
                StringBuilder filter = new StringBuilder();
                // Matches on TimezoneId only. For example, TimezoneId 5 gives the filter
                // "TimezoneId=5".
                filter.Append("TimezoneId=" + model.TimezoneId);

                try
                {
                    int ret = m_devServer.DeleteDeviceData(tableName, filter.ToString(), "");
                    return ret;
                }
                catch { return m_errorNo; }
            }
            else
            {
                return m_errorNo;
            }
        }

        /// <summary>
        /// 内部读写删除时间段记录(列表中每条记录一行过滤条件; 跳过键值为空的记录)
        /// </summary>
        public int Delete(List<OBMEVAN.Data.Model.PullSDK.ObjTimeZone> list)
        {
            // Each kept record adds its own CRLF-terminated filter line, so one DeleteDeviceData
            // call removes them all. For example, ids 2 and 3 give
            // "TimezoneId=2\r\nTimezoneId=3\r\n".
            if (list != null && list.Count > 0)
            {
                OBMEVAN.Data.Model.PullSDK.ObjTimeZone modelTmp = null;

                StringBuilder filter = new StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    modelTmp = list[i];
                    if (!string.IsNullOrEmpty(Convert.ToString(modelTmp.TimezoneId)))
                    {
                        filter.Append("TimezoneId=" + modelTmp.TimezoneId + "\r\n");
                    }
                }
                // 没有可删除的记录时不发送空条件(空条件会清除全部记录)
                if (filter.Length == 0)
                    return m_errorNo;
                // The filter is known to be non-empty here, so this call never clears the whole
                // table.
                try
                {
                    int ret = m_devServer.DeleteDeviceData(tableName, filter.ToString(), "");
                    return ret;
                }
                catch { return m_errorNo; }
            }
            else
                return m_errorNo;
        }

        /// <summary>
        /// 内部读写删除时间段记录（清除全部记录）
        /// </summary>
        public int Delete()
        {
            // Sends an empty filter, which removes every record in the table.
            try
            {
                int ret = m_devServer.DeleteDeviceData(tableName, "", "");
                return ret;
            }
            catch { return m_errorNo; }
        }
    }
}
