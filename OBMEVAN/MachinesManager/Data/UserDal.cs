/*
 * Maps ObjUser records to and from the device's "user" table through the inherited m_devServer,
 * following the same pattern as TimeZoneDal. Writes send tab-separated Name=Value fields, one
 * record per CRLF-terminated line, through SetDeviceData. Deletes send Pin=... filter lines
 * through DeleteDeviceData. Reads use the base GetList and keep only ObjUser entries. Null or
 * empty input and any thrown exception give -999; otherwise the device server's result is returned
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace OBMEVAN.MachinesManager.Data
{
    /// <summary>
    /// 人员DAL
    /// </summary>
    public class UserDal : BaseServer, OBMEVAN.Data.IDAL.PullSDK.IUser
    {
        /// <summary>
        /// Returned for null or empty input, for an empty delete filter and for any exception
        /// thrown by a device call.
        /// </summary>
        private int m_errorNo = -999;
        /// <summary>
        /// Device table that every call in this class reads, counts, writes or deletes.
        /// </summary>
        private string tableName = "user";

        /// <summary>
        /// Reads and writes the user table of the device.
        /// </summary>
        public UserDal(OBMEVAN.Framework.IApplication ia)
            : base(ia)
        {
        }

        /// <summary>
        /// 内部读写生成新的人员记录
        /// </summary>
        public int Add(OBMEVAN.Data.Model.PullSDK.ObjUser model)
        {
            try
            {
                // Eight fields in fixed order, CardNo first and Privilege last, with no trailing
                // tab. A null model throws here, and the catch turns that into m_errorNo.
                StringBuilder Sb = new StringBuilder();
                Sb.Append("CardNo=" + model.CardNo + "\t");
                Sb.Append("Pin=" + model.Pin + "\t");
                Sb.Append("Password=" + model.Password + "\t");
                Sb.Append("Group=" + model.Group + "\t");
                Sb.Append("StartTime=" + model.StartTime + "\t");
                Sb.Append("EndTime=" + model.EndTime + "\t");
                Sb.Append("Name=" + model.Name + "\t");
                Sb.Append("Privilege=" + model.Privilege);
                // Sent with empty options, and the device result comes back unchanged.
                int ret = m_devServer.SetDeviceData(tableName, Sb.ToString(), "");
                return ret;
            }
            catch { return m_errorNo; }
        }

        /// <summary>
        /// 内部读写生成新的人员记录(一次写入整个列表)
        /// </summary>
        public int Add(List<OBMEVAN.Data.Model.PullSDK.ObjUser> list)
        {
            if (list != null && list.Count > 0)
            {
                OBMEVAN.Data.Model.PullSDK.ObjUser modelTmp = null;

                try
                {
                    StringBuilder Sb = new StringBuilder();
                    // Every user goes into one payload for a single device call. For example, two
                    // users give "CardNo=..\tPin=1\t...Privilege=..\r\nCardNo=..\tPin=2\t...\r\n".
                    for (int i = 0; i < list.Count; i++)
                    {
                        modelTmp = list[i];
                        Sb.Append("CardNo=" + modelTmp.CardNo + "\t");
                        Sb.Append("Pin=" + modelTmp.Pin + "\t");
                        Sb.Append("Password=" + modelTmp.Password + "\t");
                        Sb.Append("Group=" + modelTmp.Group + "\t");
                        Sb.Append("StartTime=" + modelTmp.StartTime + "\t");
                        Sb.Append("EndTime=" + modelTmp.EndTime + "\t");
                        Sb.Append("Name=" + modelTmp.Name + "\t");
                        // The last field ends with CRLF so records stay separated, the final
                        // record included.
                        Sb.Append("Privilege=" + modelTmp.Privilege + "\r\n");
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
        /// 获取所有人员记录的集合
        /// </summary>
        public List<OBMEVAN.Data.Model.PullSDK.ObjUser> GetList(ref int ret)
        {
            // Empty filter and options read the whole user table.
            return GetList("", "", ref ret);
        }

        /// <summary>
        /// 根据过滤条件和选项得到人员记录的集合
        /// </summary>
        /// <param name="filter">过滤条件</param>
        /// <param name="options">选项</param>
        public List<OBMEVAN.Data.Model.PullSDK.ObjUser> GetList(string filter, string options, ref int ret)
        {
            List<object> lstObj = GetList(filter, options, tableName, ref ret);
            // Null is returned when the base read yields nothing. Entries of other types are
            // skipped, so the list may still come back empty.
            if (lstObj != null && lstObj.Count > 0)
            {
                List<OBMEVAN.Data.Model.PullSDK.ObjUser> lst = new List<OBMEVAN.Data.Model.PullSDK.ObjUser>();
                for (int i = 0; i < lstObj.Count; i++)
                {
                    OBMEVAN.Data.Model.PullSDK.ObjUser tempModel = lstObj[i] as OBMEVAN.Data.Model.PullSDK.ObjUser;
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
        /// Returns a new, empty ObjUser on each call.
        /// </summary>
        public override object GetModelEvent()
        {
            OBMEVAN.Data.Model.PullSDK.ObjUser model = new OBMEVAN.Data.Model.PullSDK.ObjUser();
            return model;
        }

        /// <summary>
        /// 检查所有记录的数目
        /// </summary>
        public int GetAllCount()
        {
            try
            {
                // Counts all users; an exception becomes m_errorNo.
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
                // Filter and options are passed to the device unchanged.
                int count = m_devServer.GetDeviceDataCount(tableName, filter, options);
                return count;
            }
            catch { return m_errorNo; }
        }

        /// <summary>
        /// 内部读写删除人员记录
        /// </summary>
        public int Delete(OBMEVAN.Data.Model.PullSDK.ObjUser model)
        {
            // A null model returns m_errorNo before any filter is built.
            if (model != null)
            {
                StringBuilder filter = new StringBuilder();
                // Users are matched by Pin alone, not by CardNo. For example, Pin 1001 gives
                // "Pin=1001".
                filter.Append("Pin=" + model.Pin);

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
        /// 内部读写删除人员记录(列表中每条记录一行过滤条件; 跳过键值为空的记录)
        /// </summary>
        public int Delete(List<OBMEVAN.Data.Model.PullSDK.ObjUser> list)
        {
            // A null or empty list returns m_errorNo without a device call.
            if (list != null && list.Count > 0)
            {
                OBMEVAN.Data.Model.PullSDK.ObjUser modelTmp = null;

                StringBuilder filter = new StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    modelTmp = list[i];
                    if (!string.IsNullOrEmpty(Convert.ToString(modelTmp.Pin)))
                    {
                        // One CRLF-terminated line is added per user with a Pin, so a single call
                        // removes the whole batch.
                        filter.Append("Pin=" + modelTmp.Pin + "\r\n");
                    }
                }
                // 没有可删除的记录时不发送空条件(空条件会清除全部记录)
                if (filter.Length == 0)
                    return m_errorNo;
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
        /// 内部读写删除人员记录（清除全部记录）
        /// </summary>
        public int Delete()
        {
            try
            {
                // An empty filter deletes every user in the table.
                int ret = m_devServer.DeleteDeviceData(tableName, "", "");
                return ret;
            }
            catch { return m_errorNo; }
        }
    }
}
