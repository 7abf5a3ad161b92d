/*
 * Maps ObjFirstCard records to and from the device's firstcard table through the device server
 * inherited from BaseServer. Writes become text of DoorID, Pin and TimezoneID pairs separated by
 * tabs, and the list overloads send one record per \r\n-terminated line in a single call. Reads
 * use the base class GetList with this table name and keep only ObjFirstCard results. The Add,
 * Delete and count methods return m_errorNo for rejected input and for any exception they catch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace OBMEVAN.MachinesManager.Data
{
    /// <summary>
    /// 首卡开门DAL
    /// </summary>
    public class FirstCardDal : BaseServer, OBMEVAN.Data.IDAL.PullSDK.IFirstCard
    {
        /// <summary>
        /// Error code for rejected input and caught exceptions. It carries no detail from the
        /// device.
        /// </summary>
        private int m_errorNo = -999;
        /// <summary>
        /// Table name passed to every device call made by this class.
        /// </summary>
        private string tableName = "firstcard";

        /// <summary>
        /// Reads and writes the firstcard table of the device.
        /// </summary>
        public FirstCardDal(OBMEVAN.Framework.IApplication ia)
            : base(ia)
        {
        }

        /// <summary>
        /// 内部读写生成新的首卡开门记录
        /// </summary>
        public int Add(OBMEVAN.Data.Model.PullSDK.ObjFirstCard model)
        {
            try
            {
                StringBuilder Sb = new StringBuilder();
                // Gives one line such as "DoorID=1\tPin=100\tTimezoneID=1", with no trailing line
                // break. A null model throws here and is caught below.
                Sb.Append("DoorID=" + model.DoorID + "\t");
                Sb.Append("Pin=" + model.Pin + "\t");
                Sb.Append("TimezoneID=" + model.TimezoneID);
                int ret = m_devServer.SetDeviceData(tableName, Sb.ToString(), "");
                return ret;
            }
            catch { return m_errorNo; }
        }

        /// <summary>
        /// 内部读写生成新的首卡开门记录(一次写入整个列表)
        /// </summary>
        public int Add(List<OBMEVAN.Data.Model.PullSDK.ObjFirstCard> list)
        {
            // A null or empty list returns m_errorNo without contacting the device.
            if (list != null && list.Count > 0)
            {
                OBMEVAN.Data.Model.PullSDK.ObjFirstCard modelTmp = null;

                try
                {
                    StringBuilder Sb = new StringBuilder();
                    for (int i = 0; i < list.Count; i++)
                    {
                        modelTmp = list[i];
                        Sb.Append("DoorID=" + modelTmp.DoorID + "\t");
                        Sb.Append("Pin=" + modelTmp.Pin + "\t");
                        // Each record ends in \r\n, so a list of three cards becomes three lines
                        // in one string.
                        Sb.Append("TimezoneID=" + modelTmp.TimezoneID + "\r\n");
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
        /// 获取所有首卡开门记录的集合
        /// </summary>
        public List<OBMEVAN.Data.Model.PullSDK.ObjFirstCard> GetList(ref int ret)
        {
            // Empty filter and options read the whole table.
            return GetList("", "", ref ret);
        }

        /// <summary>
        /// 根据过滤条件和选项得到首卡开门记录的集合
        /// </summary>
        /// <param name="filter">过滤条件</param>
        /// <param name="options">选项</param>
        public List<OBMEVAN.Data.Model.PullSDK.ObjFirstCard> GetList(string filter, string options, ref int ret)
        {
            // The base GetList reads the table and sets ret. This overload only narrows the type
            // of what it returns.
            List<object> lstObj = GetList(filter, options, tableName, ref ret);
            // Both a null and an empty base result give null rather than an empty list, so callers
            // must check for null.
            if (lstObj != null && lstObj.Count > 0)
            {
                List<OBMEVAN.Data.Model.PullSDK.ObjFirstCard> lst = new List<OBMEVAN.Data.Model.PullSDK.ObjFirstCard>();
                for (int i = 0; i < lstObj.Count; i++)
                {
                    // Items that are not ObjFirstCard are dropped without notice.
                    OBMEVAN.Data.Model.PullSDK.ObjFirstCard tempModel = lstObj[i] as OBMEVAN.Data.Model.PullSDK.ObjFirstCard;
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
        /// Overrides the base hook and returns a new, empty ObjFirstCard on each call.
        /// </summary>
        public override object GetModelEvent()
        {
            OBMEVAN.Data.Model.PullSDK.ObjFirstCard model = new OBMEVAN.Data.Model.PullSDK.ObjFirstCard();
            return model;
        }

        /// <summary>
        /// 检查所有记录的数目
        /// </summary>
        public int GetAllCount()
        {
            try
            {
                // Empty filter and options count the whole table.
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
                // The filter and options are passed through unchecked.
                int count = m_devServer.GetDeviceDataCount(tableName, filter, options);
                return count;
            }
            catch { return m_errorNo; }
        }

        /// <summary>
        /// 内部读写删除首卡开门记录
        /// </summary>
        public int Delete(OBMEVAN.Data.Model.PullSDK.ObjFirstCard model)
        {
            if (model != null)
            {
                StringBuilder filter = new StringBuilder();
                // Only DoorID and Pin form the filter. TimezoneID is not part of it, so the match
                // does not depend on the model's time zone.
                filter.Append("DoorID=" + model.DoorID + "\t");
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
        /// 内部读写删除首卡开门记录(列表中每条记录一行过滤条件; 跳过键值为空的记录)
        /// </summary>
        public int Delete(List<OBMEVAN.Data.Model.PullSDK.ObjFirstCard> list)
        {
            if (list != null && list.Count > 0)
            {
                OBMEVAN.Data.Model.PullSDK.ObjFirstCard modelTmp = null;

                StringBuilder filter = new StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    modelTmp = list[i];
                    // A record is skipped when DoorID or Pin converts to null or empty text. Of
                    // two records where only the first has both, one filter line
                    // "DoorID=..\tPin=..\r\n" is sent.
                    if (!string.IsNullOrEmpty(Convert.ToString(modelTmp.DoorID)) && !string.IsNullOrEmpty(Convert.ToString(modelTmp.Pin)))
                    {
                        filter.Append("DoorID=" + modelTmp.DoorID + "\t");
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
        /// 内部读写删除首卡开门记录（清除全部记录）
        /// </summary>
        public int Delete()
        {
            try
            {
                // Sends an empty filter directly, whereas Delete(list) refuses to send one.
                int ret = m_devServer.DeleteDeviceData(tableName, "", "");
                return ret;
            }
            catch { return m_errorNo; }
        }
    }
}
