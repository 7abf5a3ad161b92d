/*
 * Reads and writes input-to-output linkage rules in the device table InOutFun through the device
 * server that BaseServer resolves. Add turns models into tab-separated key=value text, one line
 * per rule, and hands it to SetDeviceData. GetList runs the base parser, which calls the
 * GetModelEvent override for each row, then keeps the ObjInOutFun results. Delete builds Index
 * filters or an empty filter. Device return codes pass back unchanged, while an exception from a
 * device call, or a null or empty argument where one is checked, yields -999.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace OBMEVAN.MachinesManager.Data
{
    /// <summary>
    /// 出入权限DAL
    /// </summary>
    public class InOutFunDal : BaseServer, OBMEVAN.Data.IDAL.PullSDK.IInOutFun
    {
        /// <summary>
        /// Returned for a thrown device call and for a null or empty argument; being negative, it
        /// also fails the ret &lt; 0 test that the base GetList applies to device codes.
        /// </summary>
        private int m_errorNo = -999;
        /// <summary>
        /// Passed unchanged as the table name to every device call here and to the base GetList.
        /// </summary>
        private string tableName = "InOutFun";

        /// <summary>
        /// Reads and writes the InOutFun table of input-to-output linkage rules.
        /// </summary>
        public InOutFunDal(OBMEVAN.Framework.IApplication ia)
            : base(ia)
        {
        }

        /// <summary>
        /// 内部读写生成新的出入权限记录
        /// </summary>
        public int Add(OBMEVAN.Data.Model.PullSDK.ObjInOutFun model)
        {
            // Builds a single record with no trailing line break, in the same field order the list
            // Add uses.
            StringBuilder Sb = new StringBuilder();
            Sb.Append("EventType=" + (int)model.EventType + "\t");
            Sb.Append("InAddr=" + (int)model.InAddr + "\t");
            // Index is appended as its own text with no cast, because it is a string; the list
            // Delete relies on that when it calls IsNullOrEmpty.
            Sb.Append("Index=" + model.Index + "\t");
            Sb.Append("OutAddr=" + (int)model.OutAddr + "\t");
            Sb.Append("OutTime=" + model.OutTime + "\t");
            Sb.Append("OutType=" + (int)model.OutType + "\t");
            // Fields are tab-separated key=value pairs, one record per line, with enums written as
            // numbers.
            Sb.Append("Reserved=" + model.Reserved);

            try
            {
                // The device's result comes back as it is; only an exception turns into -999.
                int ret = m_devServer.SetDeviceData(tableName, Sb.ToString(), "");
                return ret;
            }
            catch { return m_errorNo; }
        }

        /// <summary>
        /// 内部读写生成新的出入权限记录(向LIST中添加实体对象，不执行DB写方法，同时不检查重复性)
        /// </summary>
        public int Add(List<OBMEVAN.Data.Model.PullSDK.ObjInOutFun> list)
        {
            // All rules go in one write with no batching.
            if (list != null && list.Count > 0)
            {
                OBMEVAN.Data.Model.PullSDK.ObjInOutFun modelTmp = null;

                StringBuilder Sb = new StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    modelTmp = list[i];
                    Sb.Append("EventType=" + (int)modelTmp.EventType + "\t");
                    Sb.Append("InAddr=" + (int)modelTmp.InAddr + "\t");
                    Sb.Append("Index=" + modelTmp.Index + "\t");
                    Sb.Append("OutAddr=" + (int)modelTmp.OutAddr + "\t");
                    Sb.Append("OutTime=" + modelTmp.OutTime + "\t");
                    Sb.Append("OutType=" + (int)modelTmp.OutType + "\t");
                    // The trailing \r\n separates records, so two rules become two seven-field
                    // lines in one string; a rule whose Index is "3" and whose OutTime is 5 gives
                    // a line carrying Index=3 and OutTime=5.
                    Sb.Append("Reserved=" + modelTmp.Reserved + "\r\n");
                }
                try
                {
                    int ret = m_devServer.SetDeviceData(tableName, Sb.ToString(), "");
                    return ret;
                }
                catch { return m_errorNo; }
            }
            else
                return m_errorNo;
        }

        /// <summary>
        /// 获取所有出入权限记录的集合
        /// </summary>
        public List<OBMEVAN.Data.Model.PullSDK.ObjInOutFun> GetList(ref int ret)
        {
            // Empty filter and options ask for every row.
            return GetList("", "", ref ret);
        }

        /// <summary>
        /// 根据过滤条件和选项得到出入权限记录的集合
        /// </summary>
        /// <param name="filter">过滤条件</param>
        /// <param name="options">选项</param>
        public List<OBMEVAN.Data.Model.PullSDK.ObjInOutFun> GetList(string filter, string options, ref int ret)
        {
            // The base parser yields null on a negative device code or an exception, and this
            // method also turns an empty table into null; ret holds whatever the device call
            // returned.
            List<object> lstObj = GetList(filter, options, tableName, ref ret);
            if (lstObj != null && lstObj.Count > 0)
            {
                List<OBMEVAN.Data.Model.PullSDK.ObjInOutFun> lst = new List<OBMEVAN.Data.Model.PullSDK.ObjInOutFun>();
                for (int i = 0; i < lstObj.Count; i++)
                {
                    // The as-cast drops any object that is not ObjInOutFun; GetModelEvent creates
                    // only that type, so every parsed row is kept.
                    OBMEVAN.Data.Model.PullSDK.ObjInOutFun tempModel = lstObj[i] as OBMEVAN.Data.Model.PullSDK.ObjInOutFun;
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
        /// The base parser calls this once per data row and adds the row only when the result is
        /// non-null; a new instance each time keeps rows from sharing one object.
        /// </summary>
        public override object GetModelEvent()
        {
            OBMEVAN.Data.Model.PullSDK.ObjInOutFun model = new OBMEVAN.Data.Model.PullSDK.ObjInOutFun();
            return model;
        }

        /// <summary>
        /// 检查所有记录的数目
        /// </summary>
        public int GetAllCount()
        {
            try
            {
                // Empty filter and options count the whole table; the device's count or error code
                // is returned unchanged.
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
        /// 内部读写删除出入权限记录
        /// </summary>
        public int Delete(OBMEVAN.Data.Model.PullSDK.ObjInOutFun model)
        {
            // A null model returns -999 without a device call.
            if (model != null)
            {
                StringBuilder filter = new StringBuilder();
                // Rules are deleted by Index alone, so the other fields of the model are not
                // checked.
                filter.Append("Index=" + model.Index);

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
        /// 内部读写删除出入权限记录(从LIST中得到实体对象，不执行DB写方法，同时不检查重复性)
        /// </summary>
        public int Delete(List<OBMEVAN.Data.Model.PullSDK.ObjInOutFun> list)
        {
            if (list != null && list.Count > 0)
            {
                OBMEVAN.Data.Model.PullSDK.ObjInOutFun modelTmp = null;

                StringBuilder filter = new StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    modelTmp = list[i];
                    // Entries with an empty Index are skipped; duplicate indexes are still sent.
                    if (!string.IsNullOrEmpty(modelTmp.Index))
                    {
                        // Each Index is its own line, so indexes "3" and "7" send
                        // Index=3\r\nIndex=7\r\n in a single call.
                        filter.Append("Index=" + modelTmp.Index + "\r\n");
                    }
                }
                try
                {
                    // If every Index was empty the filter is empty and nothing is sent, since an
                    // empty filter is the one Delete() uses to clear the whole table.
                    if (filter.Length == 0)
                    {
                        // 0 reports success with nothing removed.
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
        /// 内部读写删除出入权限记录（清除全部记录）
        /// </summary>
        public int Delete()
        {
            try
            {
                // Empty filter and options match every row, so the whole table is cleared in one
                // call.
                int ret = m_devServer.DeleteDeviceData(tableName, "", "");
                return ret;
            }
            catch { return m_errorNo; }
        }
    }
}
