/*
 * Reads and writes door access events in the device table TransAction through the device server
 * shared by BaseServer. Add and both Delete overloads serialise the same seven fields (Cardno,
 * DoorID, Pin, EventType, InOutState, Time_second and Verified) as tab-separated key=value text,
 * and the list forms put \r\n between records. GetList runs the base parser, whose calls to the
 * GetModelEvent override create one ObjTransAction per row, then keeps those results. Device
 * return codes pass through unchanged; an exception from a device call gives -999, except in the
 * filtered count, which gives -1.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace OBMEVAN.MachinesManager.Data
{
    /// <summary>
    /// 出入记录信息DAL
    /// </summary>
    public class TransActionDal : BaseServer, OBMEVAN.Data.IDAL.PullSDK.ITransAction
    {
        /// <summary>
        /// Returned for a thrown device call and for a null or empty argument; being negative, it
        /// fails the same ret &lt; 0 test that the base GetList applies to device codes.
        /// </summary>
        private int m_errorNo = -999;
        /// <summary>
        /// Passed as the table name to every device call here and to the base GetList.
        /// </summary>
        private string tableName = "TransAction";

        /// <summary>
        /// Reads and writes the TransAction table of door access events.
        /// </summary>
        public TransActionDal(OBMEVAN.Framework.IApplication ia)
            : base(ia)
        {
        }

        /// <summary>
        /// 内部读写生成新的出入记录记录
        /// </summary>
        public int Add(OBMEVAN.Data.Model.PullSDK.ObjTransAction model)
        {
            // Builds one record with no trailing line break; the field order is the one Delete
            // uses for its filter.
            StringBuilder Sb = new StringBuilder();
            Sb.Append("Cardno=" + model.Cardno + "\t");
            Sb.Append("DoorID=" + model.DoorID + "\t");
            Sb.Append("Pin=" + model.Pin + "\t");
            // Enums are written as their numbers here, matching the numeric values the device
            // stores.
            Sb.Append("EventType=" + (int)model.EventType + "\t");
            // InOutState and Time_second are appended in their own string form with no cast,
            // unlike the enum fields.
            Sb.Append("InOutState=" + model.InOutState + "\t");
            Sb.Append("Time_second=" + model.Time_second + "\t");
            Sb.Append("Verified=" + (int)model.Verified);

            try
            {
                // The device's result is returned unchanged; only an exception becomes -999.
                int ret = m_devServer.SetDeviceData(tableName, Sb.ToString(), "");
                return ret;
            }
            catch { return m_errorNo; }
        }

        /// <summary>
        /// 内部读写生成新的出入记录记录(向LIST中添加实体对象，不执行DB写方法，同时不检查重复性)
        /// </summary>
        public int Add(List<OBMEVAN.Data.Model.PullSDK.ObjTransAction> list)
        {
            // The whole list is sent in one write with no batching, unlike the user authorisation
            // list.
            if (list != null && list.Count > 0)
            {
                OBMEVAN.Data.Model.PullSDK.ObjTransAction modelTmp = null;

                StringBuilder Sb = new StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    modelTmp = list[i];
                    Sb.Append("Cardno=" + modelTmp.Cardno + "\t");
                    Sb.Append("DoorID=" + modelTmp.DoorID + "\t");
                    Sb.Append("Pin=" + modelTmp.Pin + "\t");
                    Sb.Append("EventType=" + (int)modelTmp.EventType + "\t");
                    Sb.Append("InOutState=" + modelTmp.InOutState + "\t");
                    Sb.Append("Time_second=" + modelTmp.Time_second + "\t");
                    // The trailing \r\n ends each record, so two events become two seven-field
                    // lines in one string.
                    Sb.Append("Verified=" + (int)modelTmp.Verified + "\r\n");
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
        /// 获取所有出入记录记录的集合
        /// </summary>
        public List<OBMEVAN.Data.Model.PullSDK.ObjTransAction> GetList(ref int ret)
        {
            // Empty filter and options ask for every event.
            return GetList("", "", ref ret);
        }

        /// <summary>
        /// 根据过滤条件和选项得到出入记录记录的集合
        /// </summary>
        /// <param name="filter">过滤条件</param>
        /// <param name="options">选项</param>
        public List<OBMEVAN.Data.Model.PullSDK.ObjTransAction> GetList(string filter, string options, ref int ret)
        {
            // The base parser returns null on a negative device code or an exception; ret keeps
            // what the device call returned.
            List<object> lstObj = GetList(filter, options, tableName, ref ret);

            // An empty table also ends as null, so a caller must read ret to tell an empty table
            // from a failure.
            if (lstObj != null && lstObj.Count > 0)
            {
                List<OBMEVAN.Data.Model.PullSDK.ObjTransAction> lst = new List<OBMEVAN.Data.Model.PullSDK.ObjTransAction>();
                for (int i = 0; i < lstObj.Count; i++)
                {
                    // Only ObjTransAction objects pass the as-cast; GetModelEvent creates nothing
                    // else, so every parsed row is kept.
                    OBMEVAN.Data.Model.PullSDK.ObjTransAction tempModel = lstObj[i] as OBMEVAN.Data.Model.PullSDK.ObjTransAction;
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
        /// The base parser calls this once per data row; each call returns a new object so rows do
        /// not share one instance.
        /// </summary>
        public override object GetModelEvent()
        {
            OBMEVAN.Data.Model.PullSDK.ObjTransAction model = new OBMEVAN.Data.Model.PullSDK.ObjTransAction();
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
                // Failure here returns -1, not the -999 used by the other methods.
                int count = m_devServer.GetDeviceDataCount(tableName, filter, options);
                return count;
            }
            catch { return -1; }
        }

        /// <summary>
        /// 内部读写删除出入记录记录
        /// </summary>
        public int Delete(OBMEVAN.Data.Model.PullSDK.ObjTransAction model)
        {
            // A null model returns -999 without a device call.
            if (model != null)
            {
                StringBuilder filter = new StringBuilder();
                // The filter repeats Add's seven fields in the same order and with the same tab
                // separators.
                filter.Append("Cardno=" + model.Cardno + "\t");
                filter.Append("DoorID=" + model.DoorID + "\t");
                filter.Append("Pin=" + model.Pin + "\t");
                // Enums are sent as the numbers Add writes.
                filter.Append("EventType=" + (int)model.EventType + "\t");
                filter.Append("InOutState=" + model.InOutState + "\t");
                filter.Append("Time_second=" + model.Time_second + "\t");
                // Matching needs every field, so a record is removed only when all of them equal
                // the stored values.
                filter.Append("Verified=" + (int)model.Verified);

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
        /// 内部读写删除出入记录记录(从LIST中得到实体对象，不执行DB写方法，同时不检查重复性)
        /// </summary>
        public int Delete(List<OBMEVAN.Data.Model.PullSDK.ObjTransAction> list)
        {
            if (list != null && list.Count > 0)
            {
                OBMEVAN.Data.Model.PullSDK.ObjTransAction modelTmp = null;

                StringBuilder filter = new StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    modelTmp = list[i];
                    // Records with an empty Pin are left out of the delete filter.
                    if (!string.IsNullOrEmpty(modelTmp.Pin))
                    {
                        // Each chosen event becomes its own seven-field line ending in \r\n, so
                        // several events go out in one delete call.
                        filter.Append("Cardno=" + modelTmp.Cardno + "\t");
                        filter.Append("DoorID=" + modelTmp.DoorID + "\t");
                        filter.Append("Pin=" + modelTmp.Pin + "\t");
                        filter.Append("EventType=" + (int)modelTmp.EventType + "\t");
                        filter.Append("InOutState=" + modelTmp.InOutState + "\t");
                        filter.Append("Time_second=" + modelTmp.Time_second + "\t");
                        filter.Append("Verified=" + (int)modelTmp.Verified + "\r\n");
                    }
                }

                try
                {
                    // A list with no Pins sends nothing, since an empty filter removes every
                    // transaction.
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
        /// 内部读写删除出入记录记录（清除全部记录）
        /// </summary>
        public int Delete()
        {
            try
            {
                // Empty filter and options match every event, clearing the table in one call.
                int ret = m_devServer.DeleteDeviceData(tableName, "", "");
                return ret;
            }
            catch { return m_errorNo; }
        }

    }
}
