/*
 * Maps ObjMultimCard records to and from the device's multimcard table through the device server
 * inherited from BaseServer. For writes, each model builds its own field text from the server's
 * DevInfo, and the list overloads send one record per \r\n-terminated line in a single call.
 * Deletes match on Index only. Reads use the base class GetList with this table name and keep only
 * ObjMultimCard results. The Add, Delete and count methods return m_errorNo for rejected input and
 * for any exception they catch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace OBMEVAN.MachinesManager.Data
{
    /// <summary>
    /// 多卡开门DAL
    /// </summary>
    public class MultimCardDal : BaseServer, OBMEVAN.Data.IDAL.PullSDK.IMultimCard
    {
        /// <summary>
        /// Error code for rejected input and caught exceptions. It carries no detail from the
        /// device.
        /// </summary>
        private int m_errorNo = -999;
        /// <summary>
        /// Table name passed to every device call made by this class.
        /// </summary>
        private string tableName = "multimcard";

        /// <summary>
        /// Reads and writes the multimcard table of the device.
        /// </summary>
        public MultimCardDal(OBMEVAN.Framework.IApplication ia)
            : base(ia)
        {
        }

        /// <summary>
        /// 内部读写生成新的多卡开门记录
        /// </summary>
        public int Add(OBMEVAN.Data.Model.PullSDK.ObjMultimCard model)
        {
            try
            {
                StringBuilder Sb = new StringBuilder();
                // The field text comes from the model's ToPullCmdString given the device info, not
                // from this class. A null model throws here and is caught below.
                Sb.Append(model.ToPullCmdString(m_devServer.DevInfo));
                int ret = m_devServer.SetDeviceData(tableName, Sb.ToString(), "");
                return ret;
            }
            catch { return m_errorNo; }
        }

        /// <summary>
        /// 内部读写生成新的多卡开门记录(一次写入整个列表)
        /// </summary>
        public int Add(List<OBMEVAN.Data.Model.PullSDK.ObjMultimCard> list)
        {
            // A null or empty list returns m_errorNo without contacting the device.
            if (list != null && list.Count > 0)
            {
                OBMEVAN.Data.Model.PullSDK.ObjMultimCard modelTmp = null;

                try
                {
                    StringBuilder Sb = new StringBuilder();
                    for (int i = 0; i < list.Count; i++)
                    {
                        modelTmp = list[i];
                        // Each record's text is followed by \r\n, so N records become N lines in
                        // one string.
                        Sb.Append(modelTmp.ToPullCmdString(m_devServer.DevInfo) + "\r\n");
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
        /// 获取所有多卡开门记录的集合
        /// </summary>
        public List<OBMEVAN.Data.Model.PullSDK.ObjMultimCard> GetList(ref int ret)
        {
            // Empty filter and options read the whole table.
            return GetList("", "", ref ret);
        }

        /// <summary>
        /// 根据过滤条件和选项得到多卡开门记录的集合
        /// </summary>
        /// <param name="filter">过滤条件</param>
        /// <param name="options">选项</param>
        public List<OBMEVAN.Data.Model.PullSDK.ObjMultimCard> GetList(string filter, string options, ref int ret)
        {
            // The base GetList reads the table and sets ret. This overload only narrows the type
            // of what it returns.
            List<object> lstObj = GetList(filter, options, tableName, ref ret);
            // Both a null and an empty base result give null rather than an empty list, so callers
            // must check for null.
            if (lstObj != null && lstObj.Count > 0)
            {
                List<OBMEVAN.Data.Model.PullSDK.ObjMultimCard> lst = new List<OBMEVAN.Data.Model.PullSDK.ObjMultimCard>();
                for (int i = 0; i < lstObj.Count; i++)
                {
                    // Items that are not ObjMultimCard are dropped without notice.
                    OBMEVAN.Data.Model.PullSDK.ObjMultimCard tempModel = lstObj[i] as OBMEVAN.Data.Model.PullSDK.ObjMultimCard;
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
        /// Overrides the base hook and returns a new, empty ObjMultimCard on each call.
        /// </summary>
        public override object GetModelEvent()
        {
            OBMEVAN.Data.Model.PullSDK.ObjMultimCard model = new OBMEVAN.Data.Model.PullSDK.ObjMultimCard();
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
        /// 内部读写删除多卡开门记录
        /// </summary>
        public int Delete(OBMEVAN.Data.Model.PullSDK.ObjMultimCard model)
        {
            if (model != null)
            {
                StringBuilder filter = new StringBuilder();
                // Index alone is the filter. It is written here directly rather than through
                // ToPullCmdString.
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
        /// 内部读写删除多卡开门记录(列表中每条记录一行过滤条件; 跳过键值为空的记录)
        /// </summary>
        public int Delete(List<OBMEVAN.Data.Model.PullSDK.ObjMultimCard> list)
        {
            if (list != null && list.Count > 0)
            {
                OBMEVAN.Data.Model.PullSDK.ObjMultimCard modelTmp = null;

                StringBuilder filter = new StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    modelTmp = list[i];
                    // A record is skipped when its Index converts to null or empty text. Each
                    // remaining record adds one "Index=..\r\n" line.
                    if (!string.IsNullOrEmpty(Convert.ToString(modelTmp.Index)))
                    {
                        filter.Append("Index=" + modelTmp.Index + "\r\n");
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
        /// 内部读写删除多卡开门记录（清除全部记录）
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
