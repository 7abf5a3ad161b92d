/*
 * Reads and writes the UserAuthorize table on the device through the device server inherited from
 * BaseServer. Writes and deletes are built as text: fields as Name=value joined by tabs, and
 * records joined by CRLF. The list overloads send these in batches of about a thousand. Reads go
 * through BaseServer.GetList, which calls GetModelEvent here to get one ObjUserAuthorize per row,
 * and the result is cast back to a typed list. Device return codes are passed through unchanged,
 * with -999 used for empty input or when a call throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace OBMEVAN.MachinesManager.Data
{
    /// <summary>
    /// 用户门时信息DAL
    /// </summary>
    public class UserAuthorizeDal : BaseServer, OBMEVAN.Data.IDAL.PullSDK.IUserAuthorize
    {
        /// <summary>
        /// Returned for a null or empty list, a null model in Delete, or when a device call inside
        /// a try throws.
        /// </summary>
        private int m_errorNo = -999;
        private string tableName = "UserAuthorize";

        public UserAuthorizeDal(OBMEVAN.Framework.IApplication ia)
            : base(ia)
        {
        }

        /// <summary>
        /// 内部读写生成新的用户门时信息记录
        /// </summary>
        public int Add(OBMEVAN.Data.Model.PullSDK.ObjUserAuthorize model)
        {
            // Builds one record: three Name=value fields joined by tabs, with no trailing line
            // break.
            StringBuilder Sb = new StringBuilder();
            Sb.Append("AuthorizeDoorId=" + model.AuthorizeDoorId + "\t");
            Sb.Append("AuthorizeTimezoneId=" + model.AuthorizeTimezoneId + "\t");
            Sb.Append("Pin=" + model.Pin);

            try
            {
                int ret = m_devServer.SetDeviceData(tableName, Sb.ToString(), "");
                return ret;
            }
            catch { return m_errorNo; }
        }

        /// <summary>
        /// 内部读写生成新的用户门时信息记录(向LIST中添加实体对象，不执行DB写方法，同时不检查重复性)
        /// </summary>
        public int Add(List<OBMEVAN.Data.Model.PullSDK.ObjUserAuthorize> list)
        {
            if (list != null && list.Count > 0)
            {
                OBMEVAN.Data.Model.PullSDK.ObjUserAuthorize modelTmp = null;

                StringBuilder Sb = new StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    modelTmp = list[i];
                    Sb.Append("AuthorizeDoorId=" + modelTmp.AuthorizeDoorId + "\t");
                    Sb.Append("AuthorizeTimezoneId=" + modelTmp.AuthorizeTimezoneId + "\t");
                    Sb.Append("Pin=" + modelTmp.Pin + "\r\n");
                    // A batch is sent when i reaches 1000, 2000, …, so the first batch holds 1,001
                    // records and later ones 1,000. Example: 2,500 items send 1,001 at i=1000,
                    // then 1,000 at i=2000, and the last 499 after the loop. A negative batch
                    // result stops the loop and is returned. These batch calls sit outside the
                    // try.
                    if (i > 0 && i % 1000 == 0)
                    {
                        int retTmp = m_devServer.SetDeviceData(tableName, Sb.ToString(), "");
                        if (retTmp < 0)
                        {
                            return retTmp;
                        }
                        Sb = new StringBuilder();
                    }
                }

                try
                {
                    // The builder is empty only when the last item triggered a flush, e.g. 1,001
                    // items flushed at i=1000. In that case 0 is returned instead of that batch's
                    // result.
                    if (!string.IsNullOrEmpty(Sb.ToString()))
                    {
                        int ret = m_devServer.SetDeviceData(tableName, Sb.ToString(), "");
                        return ret;
                    }
                    return 0;
                }
                catch { return m_errorNo; }
            }
            else
                return m_errorNo;
        }

        /// <summary>
        /// 获取所有用户门时信息的集合
        /// </summary>
        public List<OBMEVAN.Data.Model.PullSDK.ObjUserAuthorize> GetList(ref int ret)
        {
            return GetList("", "", ref ret);
        }

        /// <summary>
        /// 根据过滤条件和选项得到用户门时信息的集合
        /// </summary>
        /// <param name="filter">过滤条件</param>
        /// <param name="options">选项</param>
        public List<OBMEVAN.Data.Model.PullSDK.ObjUserAuthorize> GetList(string filter, string options, ref int ret)
        {
            // ret is filled by BaseServer.GetList. An empty or failed read returns null here, not
            // an empty list.
            List<object> lstObj = GetList(filter, options, tableName, ref ret);
            if (lstObj != null && lstObj.Count > 0)
            {
                List<OBMEVAN.Data.Model.PullSDK.ObjUserAuthorize> lst = new List<OBMEVAN.Data.Model.PullSDK.ObjUserAuthorize>();
                for (int i = 0; i < lstObj.Count; i++)
                {
                    // Items that are not ObjUserAuthorize are skipped by the as-cast.
                    OBMEVAN.Data.Model.PullSDK.ObjUserAuthorize tempModel = lstObj[i] as OBMEVAN.Data.Model.PullSDK.ObjUserAuthorize;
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
        /// Called once per data row by BaseServer.GetList, which fills the new model from the
        /// header and that row.
        /// </summary>
        public override object GetModelEvent()
        {
            OBMEVAN.Data.Model.PullSDK.ObjUserAuthorize model = new OBMEVAN.Data.Model.PullSDK.ObjUserAuthorize();
            return model;
        }

        /// <summary>
        /// 检查所有记录的数目
        /// </summary>
        public int GetAllCount()
        {
            try
            {
                // Empty filter and options count every record in the table.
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
                int count = m_devServer.GetDeviceDataCount(tableName, filter, options);
                return count;
            }
            catch { return m_errorNo; }
        }

        /// <summary>
        /// 内部读写删除用户门时信息记录
        /// </summary>
        public int Delete(OBMEVAN.Data.Model.PullSDK.ObjUserAuthorize model)
        {
            if (model != null)
            {
                StringBuilder filter = new StringBuilder();
                // Only Pin goes into the filter, so door and timezone do not narrow which records
                // the device matches.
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
        /// 内部读写删除用户门时信息记录(从LIST中得到实体对象，不执行DB写方法)
        /// </summary>
        public int Delete(List<OBMEVAN.Data.Model.PullSDK.ObjUserAuthorize> list)
        {
            if (list != null && list.Count > 0)
            {
                OBMEVAN.Data.Model.PullSDK.ObjUserAuthorize modelTmp = null;

                StringBuilder filter = new StringBuilder();
                // Pins already queued are tracked so each Pin is sent once; empty Pins are
                // skipped.
                List<string> lstCheckedPin = new List<string>();
                for (int i = 0; i < list.Count; i++)
                {
                    modelTmp = list[i];
                    if (!string.IsNullOrEmpty(modelTmp.Pin)
                        && !lstCheckedPin.Contains(modelTmp.Pin))
                    {
                        filter.Append("Pin=" + modelTmp.Pin + "\r\n");
                        lstCheckedPin.Add(modelTmp.Pin);

                        // The flush is tied to the list index, not to the number of queued Pins,
                        // and is checked only when a new Pin was appended. Example: if item 1000
                        // repeats an earlier Pin, nothing is sent there and the batch grows until
                        // item 2000 or the end.
                        if (i > 0 && i % 1000 == 0)
                        {
                            int retTmp = m_devServer.DeleteDeviceData(tableName, filter.ToString(), "");
                            if (retTmp < 0)
                            {
                                return retTmp;
                            }
                            filter = new StringBuilder();
                        }
                    }
                }

                try
                {
                    // If every Pin was empty the filter is empty and nothing is sent, since an
                    // empty filter is the one Delete() uses to clear the whole table.
                    if (filter.Length == 0)
                    {
                        return 0;
                    }
                    int ret = m_devServer.DeleteDeviceData(tableName, filter.ToString(), "");
                    return ret;
                }
                catch { return m_errorNo; }
            }
            else
                return m_errorNo;
        }

        /// <summary>
        /// 内部读写删除用户门时信息记录（清除全部记录）
        /// </summary>
        public int Delete()
        {
            try
            {
                // Empty filter and options clear the whole table.
                int ret = m_devServer.DeleteDeviceData(tableName, "", "");
                return ret;
            }
            catch { return m_errorNo; }
        }
    }
}
