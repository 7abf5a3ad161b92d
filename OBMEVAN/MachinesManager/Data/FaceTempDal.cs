/*
 * Reads, counts, adds and deletes face template records in one device table through the device
 * server inherited from BaseServer, and every device call names the same table. Writes and deletes
 * are sent as text. Each record is a tab-separated run of Key=Value pairs, several records are
 * joined with CRLF, and deletes are keyed by Pin alone. The add, delete and count methods pass
 * back the device call's integer result, with m_errorNo standing in when the input is null or
 * empty or a call throws. The list reads take the objects returned by the inherited GetList and
 * keep only ObjFaceTemp instances.
 */
using System;
using System.Text;
using System.Collections.Generic;
using OBMEVAN.Framework;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Utils;
using OBMEVAN.Data.Model.PullSDK;
using System.Data.SqlClient;
using OBMEVAN.Data.IDAL.PullSDK;

namespace OBMEVAN.MachinesManager.Data
{
    class FaceTempDal : BaseServer, IFaceTemp
    {
        /// <summary>
        /// Sentinel returned in place of a device result when the input is null or empty or a
        /// device call throws; the exception itself is discarded.
        /// </summary>
        private int m_errorNo = -999;
        //设备表名
        private string tableName = "ssrface7";

        public FaceTempDal(IApplication ia)
            : base(ia)
        {
        }

        #region IFaceTemp 成员
        /// <summary>
        /// 添加一个对像
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public int Add(ObjFaceTemp model)
        {
            // Builds one record as tab-separated Key=Value pairs in a fixed order. The last pair,
            // Face, ends with a space rather than the CRLF that the list overload uses.
            StringBuilder oper = new StringBuilder();
            oper.Append("Size=" + model.Size + "\t");
            oper.Append("FaceID=" + model.FaceID + "\t");
            oper.Append("Valid=" + model.Valid + "\t");
            oper.Append("Reserved=" + model.Reserved + "\t");
            oper.Append("ActiveTime=" + model.ActiveTime + "\t");
            oper.Append("VfCount=" + model.VfCount + "\t");
            oper.Append("Pin=" + model.Pin + "\t");
            oper.Append("Face=" + model.Face + " ");
            try
            {
                // The device result is returned unchanged, and any exception becomes m_errorNo.
                int ret = this.m_devServer.SetDeviceData(this.tableName, oper.ToString(), "");
                return ret;
            }
            catch
            {
                return m_errorNo;
            }
        }

        /// <summary>
        /// 批量添加一个对像
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public int Add(List<ObjFaceTemp> list)
        {
            // A null or empty list returns m_errorNo without contacting the device.
            if (list != null && list.Count > 0)
            {
                ObjFaceTemp model = null;
                StringBuilder oper = new StringBuilder();

                // Records are joined with CRLF and sent in batches, so one call never has to carry
                // the whole list.
                for (int i = 0; i < list.Count; i++)
                {
                    model = list[i];
                    oper.Append("Size=" + model.Size + "\t");
                    oper.Append("FaceID=" + model.FaceID + "\t");
                    oper.Append("Valid=" + model.Valid + "\t");
                    oper.Append("Reserved=" + model.Reserved + "\t");
                    oper.Append("ActiveTime=" + model.ActiveTime + "\t");
                    oper.Append("VfCount=" + model.VfCount + "\t");
                    oper.Append("Pin=" + model.Pin + "\t");
                    oper.Append("Face=" + model.Face + "\r\n");
                    // A batch is sent when i is a positive multiple of 500, so the first batch
                    // holds items 0 to 500 (501 records) and later batches hold 500 each. For 1201
                    // items the sends happen at i = 500 and i = 1000, and the remaining 200 go
                    // after the loop. A negative batch result is returned at once, and batches
                    // already sent are not undone here.
                    if (i > 0 && i % 500 == 0)
                    {
                        // This send is outside the try, so an exception here is not turned into
                        // m_errorNo and reaches the caller.
                        int tmpRet = this.m_devServer.SetDeviceData(this.tableName, oper.ToString(), "");
                        if (tmpRet < 0)
                        {
                            return tmpRet;
                        }
                        // A fresh builder starts the next batch.
                        oper = new StringBuilder();//清除数据。
                    }
                }
                try
                {
                    // When nothing is left after the last batch (501 or 1001 items, for example),
                    // no final send happens and 0 is returned instead of a device result.
                    if (!string.IsNullOrEmpty(oper.ToString()))
                    {
                        int ret = this.m_devServer.SetDeviceData(this.tableName, oper.ToString(), "");
                        return ret;
                    }
                    return 0;
                }
                catch
                {
                    return m_errorNo;
                }
            }
            return m_errorNo;
        }

        /// <summary>
        /// 获取所有对像
        /// </summary>
        /// <param name="ret"></param>
        /// <returns></returns>
        public List<ObjFaceTemp> GetList(ref int ret)
        {
            // Delegates with empty filter and options, so it shares the null-on-empty result of
            // the overload below.
            return GetList("", "", ref ret);
        }

        /// <summary>
        /// 获取一个对像列表，根据查询及过滤条件
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="options"></param>
        /// <param name="ret"></param>
        /// <returns></returns>
        public List<ObjFaceTemp> GetList(string filter, string options, ref int ret)
        {
            // The inherited GetList does the device query and sets ret through the reference.
            List<object> objList = this.GetList(filter, options, this.tableName, ref ret);
            // A null or empty result gives null rather than an empty list, so callers must check
            // for null even when the query succeeded.
            if (objList != null && objList.Count > 0)
            {
                List<ObjFaceTemp> list = new List<ObjFaceTemp>();
                for (int i = 0; i < objList.Count; i++)
                {
                    // Entries that are not ObjFaceTemp are dropped; if every entry is dropped, an
                    // empty list is returned.
                    ObjFaceTemp t = objList[i] as ObjFaceTemp;

                    if (t != null)
                    {
                        list.Add(t);
                    }
                }
                return list;
            }

            return null;
        }

        public override object GetModelEvent()
        {
            // Returns a new, empty ObjFaceTemp on every call.
            return new ObjFaceTemp();
        }

        /// <summary>
        /// 获取所有数量
        /// </summary>
        /// <returns></returns>
        public int GetAllCount()
        {
            try
            {
                // Counts with empty filter and options through the same device call as the
                // overload below; a throw becomes m_errorNo.
                int ret = this.m_devServer.GetDeviceDataCount(this.tableName, "", "");
                return ret;
            }
            catch
            {
                return m_errorNo;
            }
        }

        /// <summary>
        /// 获取指定条件下的所有数量
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="options"></param>
        /// <returns></returns>
        public int GetAllCount(string filter, string options)
        {
            try
            {
                // filter and options are passed to the device untouched.
                int ret = this.m_devServer.GetDeviceDataCount(this.tableName, filter, options);
                return ret;
            }
            catch
            {
                return m_errorNo;
            }
        }

        /// <summary>
        /// 删除单个对像
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public int Delete(ObjFaceTemp model)
        {
            // A null model returns m_errorNo with no device call.
            if (model != null)
            {
                StringBuilder oper = new StringBuilder();
                oper.Append("Pin=" + model.Pin);//用工号删除，有一个就可以。
                try
                {
                    int ret = this.m_devServer.DeleteDeviceData(this.tableName, oper.ToString(), "");
                    return ret;
                }
                catch
                {
                    return m_errorNo;
                }
            }
            else
            {
                return m_errorNo;
            }
        }

        /// <summary>
        /// 删除一组对像
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public int Delete(List<ObjFaceTemp> list)
        {
            // A null or empty list returns m_errorNo without contacting the device.
            if (list != null && list.Count > 0)
            {
                ObjFaceTemp model = null;
                StringBuilder oper = new StringBuilder();
                // Each distinct non-empty Pin is sent once, on its own "Pin=x" line. For example,
                // Pins "1", "1", "" and "2" give "Pin=1\r\nPin=2\r\n".
                List<string> pinList = new List<string>();//保存对应的pin值
                for (int i = 0; i < list.Count; i++)
                {
                    model = list[i];
                    if (!string.IsNullOrEmpty(model.Pin) && !pinList.Contains(model.Pin))
                    {
                        oper.Append("Pin=" + model.Pin + "\r\n");//用PIN删除，数据唯一
                        pinList.Add(model.Pin);
                    }
                }
                try
                {
                    // If every Pin was empty, oper is empty here and nothing is sent, since an empty
                    // filter is the one Delete() uses to clear the whole table.
                    if (oper.Length == 0)
                    {
                        return 0;
                    }
                    int ret = this.m_devServer.DeleteDeviceData(this.tableName, oper.ToString(), "");
                    return ret;
                }
                catch
                {
                    return m_errorNo;
                }
            }
            return m_errorNo;
        }

        /// <summary>
        /// 清除所有数据
        /// </summary>
        /// <returns></returns>
        public int Delete()
        {
            try
            {
                int ret = this.m_devServer.DeleteDeviceData(this.tableName, "", "");
                return ret;
            }
            catch
            {
                return m_errorNo;
            }
        }
        #endregion
    }
}
