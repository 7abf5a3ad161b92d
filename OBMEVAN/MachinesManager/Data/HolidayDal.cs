/*
 * Maps ObjHoliday records to and from the device's holiday table through the device server
 * inherited from BaseServer. Writes become text of Holiday, HolidayType and Loop pairs separated
 * by tabs, with HolidayType and Loop cast to int. The list overloads send one record per
 * \r\n-terminated line in a single call. Reads use the base class GetList with this table name and
 * keep only ObjHoliday results. The Add, Delete and count methods return m_errorNo for rejected
 * input and for any exception they catch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace OBMEVAN.MachinesManager.Data
{
    /// <summary>
    /// 节假日DAL
    /// </summary>
    public class HolidayDal : BaseServer, OBMEVAN.Data.IDAL.PullSDK.IHoliday
    {
        /// <summary>
        /// Error code for rejected input and caught exceptions. It carries no detail from the
        /// device.
        /// </summary>
        private int m_errorNo = -999;
        /// <summary>
        /// Table name passed to every device call made by this class.
        /// </summary>
        private string tableName = "holiday";

        /// <summary>
        /// Reads and writes the holiday table of the device.
        /// </summary>
        public HolidayDal(OBMEVAN.Framework.IApplication ia)
            : base(ia)
        {
        }

        /// <summary>
        /// 内部读写生成新的节假日记录
        /// </summary>
        public int Add(OBMEVAN.Data.Model.PullSDK.ObjHoliday model)
        {
            try
            {
                StringBuilder Sb = new StringBuilder();
                // Holiday is written in its default string form. The two following fields are cast
                // to int, so the device receives numbers such as "HolidayType=1\tLoop=2" rather
                // than names.
                Sb.Append("Holiday=" + model.Holiday + "\t");
                Sb.Append("HolidayType=" + (int)model.HolidayType + "\t");
                Sb.Append("Loop=" + (int)model.Loop);
                int ret = m_devServer.SetDeviceData(tableName, Sb.ToString(), "");
                return ret;
            }
            catch { return m_errorNo; }
        }

        /// <summary>
        /// 内部读写生成新的节假日记录(一次写入整个列表)
        /// </summary>
        public int Add(List<OBMEVAN.Data.Model.PullSDK.ObjHoliday> list)
        {
            // A null or empty list returns m_errorNo without contacting the device.
            if (list != null && list.Count > 0)
            {
                OBMEVAN.Data.Model.PullSDK.ObjHoliday modelTmp = null;

                try
                {
                    StringBuilder Sb = new StringBuilder();
                    for (int i = 0; i < list.Count; i++)
                    {
                        modelTmp = list[i];
                        Sb.Append("Holiday=" + modelTmp.Holiday + "\t");
                        Sb.Append("HolidayType=" + (int)modelTmp.HolidayType + "\t");
                        // Each record ends in \r\n, so a list of three holidays becomes three
                        // lines in one string.
                        Sb.Append("Loop=" + (int)modelTmp.Loop + "\r\n");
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
        /// 获取所有节假日记录的集合
        /// </summary>
        public List<OBMEVAN.Data.Model.PullSDK.ObjHoliday> GetList(ref int ret)
        {
            // Empty filter and options read the whole table.
            return GetList("", "", ref ret);
        }

        /// <summary>
        /// 根据过滤条件和选项得到节假日记录的集合
        /// </summary>
        /// <param name="filter">过滤条件</param>
        /// <param name="options">选项</param>
        public List<OBMEVAN.Data.Model.PullSDK.ObjHoliday> GetList(string filter, string options, ref int ret)
        {
            // The base GetList reads the table and sets ret. This overload only narrows the type
            // of what it returns.
            List<object> lstObj = GetList(filter, options, tableName, ref ret);
            // Both a null and an empty base result give null rather than an empty list, so callers
            // must check for null.
            if (lstObj != null && lstObj.Count > 0)
            {
                List<OBMEVAN.Data.Model.PullSDK.ObjHoliday> lst = new List<OBMEVAN.Data.Model.PullSDK.ObjHoliday>();
                for (int i = 0; i < lstObj.Count; i++)
                {
                    // Items that are not ObjHoliday are dropped without notice.
                    OBMEVAN.Data.Model.PullSDK.ObjHoliday tempModel = lstObj[i] as OBMEVAN.Data.Model.PullSDK.ObjHoliday;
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
        /// Overrides the base hook and returns a new, empty ObjHoliday on each call.
        /// </summary>
        public override object GetModelEvent()
        {
            OBMEVAN.Data.Model.PullSDK.ObjHoliday model = new OBMEVAN.Data.Model.PullSDK.ObjHoliday();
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
        /// 内部读写删除节假日记录
        /// </summary>
        public int Delete(OBMEVAN.Data.Model.PullSDK.ObjHoliday model)
        {
            if (model != null)
            {
                StringBuilder filter = new StringBuilder();
                // Holiday alone is the filter, so HolidayType and Loop do not affect which record
                // matches.
                filter.Append("Holiday=" + model.Holiday);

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
        /// 内部读写删除节假日记录(列表中每条记录一行过滤条件; 跳过键值为空的记录)
        /// </summary>
        public int Delete(List<OBMEVAN.Data.Model.PullSDK.ObjHoliday> list)
        {
            if (list != null && list.Count > 0)
            {
                OBMEVAN.Data.Model.PullSDK.ObjHoliday modelTmp = null;

                StringBuilder filter = new StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    modelTmp = list[i];
                    // A record is skipped when its Holiday converts to null or empty text. Each
                    // remaining record adds one "Holiday=..\r\n" line.
                    if (!string.IsNullOrEmpty(Convert.ToString(modelTmp.Holiday)))
                    {
                        filter.Append("Holiday=" + modelTmp.Holiday + "\r\n");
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
        /// 内部读写删除节假日记录（清除全部记录）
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
