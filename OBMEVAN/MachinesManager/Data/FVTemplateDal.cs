/*
 * Maps ObjFVTemplate records to and from the device's fvtemplate table through the device server
 * inherited from BaseServer. Writes and deletes are built as text. Each record becomes Field=value
 * pairs separated by tabs, and the list overloads put one record per line ending in \r\n and send
 * them all in one call. Reads go through the base class GetList with this table name and keep only
 * results that are ObjFVTemplate. The Add, Delete and count methods return m_errorNo for rejected
 * input and for any exception they catch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace OBMEVAN.MachinesManager.Data
{
    /// <summary>
    /// 指静脉模板DAL
    /// </summary>
    public class FVTemplateDal : BaseServer, OBMEVAN.Data.IDAL.PullSDK.IFVTemplate
    {
        /// <summary>
        /// Error code for rejected input and caught exceptions. It carries no detail from the
        /// device.
        /// </summary>
        private int m_errorNo = -999;
        /// <summary>
        /// Table name passed to every device call made by this class.
        /// </summary>
        private string tableName = "fvtemplate";

        /// <summary>
        /// Reads and writes the fvtemplate table of the device.
        /// </summary>
        public FVTemplateDal(OBMEVAN.Framework.IApplication ia)
            : base(ia)
        {
        }

        /// <summary>
        /// 内部读写生成新的指静脉模板记录
        /// </summary>
        public int Add(OBMEVAN.Data.Model.PullSDK.ObjFVTemplate model)
        {
            // A null model throws inside the try as soon as its fields are read, so the method
            // returns m_errorNo instead of propagating the exception.
            try
            {
                StringBuilder Sb = new StringBuilder();
                // Builds a single record of tab-separated pairs, e.g.
                // Pin2=5\tFingerID=1\t...\tFv=..., with no trailing line break.
                Sb.Append("Pin2=" + model.Pin2 + "\t");
                Sb.Append("FingerID=" + model.FingerID + "\t");
                Sb.Append("Fv_ID_Index=" + model.Fv_ID_Index + "\t");
                Sb.Append("Size=" + model.Size + "\t");
                Sb.Append("Duress=" + model.Duress + "\t");
                Sb.Append("UserCode=" + model.UserCode + "\t");
                Sb.Append("Fv=" + model.Fv);
                int ret = m_devServer.SetDeviceData(tableName, Sb.ToString(), "");
                return ret;
            }
            catch { return m_errorNo; }
        }

        /// <summary>
        /// 内部读写生成新的指静脉模板记录(一次写入整个列表)
        /// </summary>
        public int Add(List<OBMEVAN.Data.Model.PullSDK.ObjFVTemplate> list)
        {
            // A null or empty list returns m_errorNo without contacting the device.
            if (list != null && list.Count > 0)
            {
                OBMEVAN.Data.Model.PullSDK.ObjFVTemplate modelTmp = null;

                try
                {
                    StringBuilder Sb = new StringBuilder();
                    for (int i = 0; i < list.Count; i++)
                    {
                        modelTmp = list[i];
                        Sb.Append("Pin2=" + modelTmp.Pin2 + "\t");
                        Sb.Append("FingerID=" + modelTmp.FingerID + "\t");
                        Sb.Append("Fv_ID_Index=" + modelTmp.Fv_ID_Index + "\t");
                        Sb.Append("Size=" + modelTmp.Size + "\t");
                        Sb.Append("Duress=" + modelTmp.Duress + "\t");
                        Sb.Append("UserCode=" + modelTmp.UserCode + "\t");
                        // Each record ends in \r\n, so two templates produce two lines in the one
                        // string sent below.
                        Sb.Append("Fv=" + modelTmp.Fv + "\r\n");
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
        /// 获取所有指静脉模板记录的集合
        /// </summary>
        public List<OBMEVAN.Data.Model.PullSDK.ObjFVTemplate> GetList(ref int ret)
        {
            // Empty filter and options read the whole table.
            return GetList("", "", ref ret);
        }

        /// <summary>
        /// 根据过滤条件和选项得到指静脉模板记录的集合
        /// </summary>
        /// <param name="filter">过滤条件</param>
        /// <param name="options">选项</param>
        public List<OBMEVAN.Data.Model.PullSDK.ObjFVTemplate> GetList(string filter, string options, ref int ret)
        {
            // The base GetList reads the table and sets ret. This overload only narrows the type
            // of what it returns.
            List<object> lstObj = GetList(filter, options, tableName, ref ret);
            // Both a null and an empty base result give null rather than an empty list, so callers
            // must check for null.
            if (lstObj != null && lstObj.Count > 0)
            {
                List<OBMEVAN.Data.Model.PullSDK.ObjFVTemplate> lst = new List<OBMEVAN.Data.Model.PullSDK.ObjFVTemplate>();
                for (int i = 0; i < lstObj.Count; i++)
                {
                    // Items that are not ObjFVTemplate are dropped without notice, so lst can be
                    // shorter than lstObj.
                    OBMEVAN.Data.Model.PullSDK.ObjFVTemplate tempModel = lstObj[i] as OBMEVAN.Data.Model.PullSDK.ObjFVTemplate;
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
        /// Overrides the base hook and returns a new, empty ObjFVTemplate on each call.
        /// </summary>
        public override object GetModelEvent()
        {
            OBMEVAN.Data.Model.PullSDK.ObjFVTemplate model = new OBMEVAN.Data.Model.PullSDK.ObjFVTemplate();
            return model;
        }

        /// <summary>
        /// 检查所有记录的数目
        /// </summary>
        public int GetAllCount()
        {
            try
            {
                // Empty filter and options count the whole table. The device server's result is
                // returned as is.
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
        /// 内部读写删除指静脉模板记录
        /// </summary>
        public int Delete(OBMEVAN.Data.Model.PullSDK.ObjFVTemplate model)
        {
            if (model != null)
            {
                StringBuilder filter = new StringBuilder();
                // Only the key fields Pin2, FingerID and Fv_ID_Index form the filter, on one
                // tab-separated line. Size, Duress, UserCode and Fv have no part in choosing what
                // is deleted.
                filter.Append("Pin2=" + model.Pin2 + "\t");
                filter.Append("FingerID=" + model.FingerID + "\t");
                filter.Append("Fv_ID_Index=" + model.Fv_ID_Index);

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
        /// 内部读写删除指静脉模板记录(列表中每条记录一行过滤条件; 跳过键值为空的记录)
        /// </summary>
        public int Delete(List<OBMEVAN.Data.Model.PullSDK.ObjFVTemplate> list)
        {
            if (list != null && list.Count > 0)
            {
                OBMEVAN.Data.Model.PullSDK.ObjFVTemplate modelTmp = null;

                StringBuilder filter = new StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    modelTmp = list[i];
                    // A record is skipped when any of its three key fields converts to null or
                    // empty text. For example, if the second of three records has an empty Pin2,
                    // only filter lines for the first and third are sent.
                    if (!string.IsNullOrEmpty(Convert.ToString(modelTmp.Pin2)) && !string.IsNullOrEmpty(Convert.ToString(modelTmp.FingerID)) && !string.IsNullOrEmpty(Convert.ToString(modelTmp.Fv_ID_Index)))
                    {
                        filter.Append("Pin2=" + modelTmp.Pin2 + "\t");
                        filter.Append("FingerID=" + modelTmp.FingerID + "\t");
                        filter.Append("Fv_ID_Index=" + modelTmp.Fv_ID_Index + "\r\n");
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
        /// 内部读写删除指静脉模板记录（清除全部记录）
        /// </summary>
        public int Delete()
        {
            try
            {
                int ret = m_devServer.DeleteDeviceData(tableName, "", "");
                return ret;
            }
            catch { return m_errorNo; }
        }
    }
}
