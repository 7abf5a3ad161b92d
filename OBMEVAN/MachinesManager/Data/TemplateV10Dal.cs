/*
 * Reads, writes, counts and deletes fingerprint template rows in the device table "templatev10"
 * through the m_devServer calls inherited from BaseServer. Records travel as text: each field is
 * written as Name=value, fields within a row are separated by tabs, and rows in a batch are
 * separated by CRLF. When a device call throws inside a try block, or the input is null or an
 * empty list, the method returns the -999 held in m_errorNo. Otherwise it passes on whatever the
 * device call returned. The typed GetList converts the base class's untyped rows into
 * ObjTemplateV10 objects.
 */
using System;
using System.Collections.Generic;
using OBMEVAN.Data;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.DBModel;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.Framework;

namespace OBMEVAN.MachinesManager.Data
{
    public class TemplateV10Dal : BaseServer, OBMEVAN.Data.IDAL.PullSDK.ITemplateV10
    {
        /// <summary>
        /// Sentinel result returned when a wrapped device call throws or when the input is null or
        /// an empty list.
        /// </summary>
        private int m_errorNo = -999;
        /// <summary>
        /// Device table name that every device call in this class uses, including the base GetList
        /// query.
        /// </summary>
        private string tableName = "templatev10";
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="ia"></param>
        public TemplateV10Dal(IApplication ia):base(ia)
        {}
        /// <summary>
        /// 添加一条记录
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public int Add(ObjTemplateV10 model)
        {
            // Builds exactly one row with no trailing line break. FingerID and Valid go through an
            // int cast, so they are written as plain numbers.
            System.Text.StringBuilder builder = new System.Text.StringBuilder();

            builder.Append(@"EndTag=" + model.EndTag + "\t");
            builder.Append(@"FingerID=" + (int)model.FingerID + "\t");
            builder.Append(@"Pin=" + model.Pin + "\t");
            builder.Append(@"Resverd=" + model.Resverd + "\t");
            builder.Append(@"Size=" + model.Size + "\t");
            builder.Append(@"Template=" + model.Template + "\t");
            builder.Append(@"Valid=" + (int)model.Valid + "\t");
            builder.Append(@"UID=" + model.UID);

            try
            {
                // The device result is returned unchanged. Any exception from the call is turned
                // into m_errorNo.
                int insertRet = m_devServer.SetDeviceData(tableName, builder.ToString(),"");
                return insertRet;
            }
            catch
            {
                return m_errorNo;
            }
        }
        /// <summary>
        /// 添加一批记录
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public int Add(List<ObjTemplateV10> list)
        {
            // A null or empty list returns m_errorNo without any device call.
            if (list != null && list.Count > 0)
            {
                ObjTemplateV10 model = null;

                System.Text.StringBuilder builder = new System.Text.StringBuilder();

                // Holds the result of the most recent SetDeviceData call, so the value the method
                // returns reflects only the last batch it sent.
                int rowFlag = 0;
                for (int i = 0; i < list.Count; i++)
                {
                    model = list[i];
                    builder.Append(@"EndTag=" + model.EndTag + "\t");
                    builder.Append(@"FingerID=" + (int)model.FingerID + "\t");
                    builder.Append(@"Pin=" + model.Pin + "\t");
                    builder.Append(@"Resverd=" + model.Resverd + "\t");
                    builder.Append(@"Size=" + model.Size + "\t");
                    builder.Append(@"Template=" + model.Template + "\t");
                    builder.Append(@"Valid=" + (int)model.Valid + "\t");
                    // Ending each row with CRLF lets many rows go to the device in a single
                    // SetDeviceData call.
                    builder.Append(@"UID=" + model.UID + "\r\n");

                    // Flushes when the row at index 1000, 2000 and so on has just been appended.
                    // With 2500 rows this sends rows 0 to 1000 (1001 rows), then 1001 to 2000
                    // (1000 rows), and finally the remaining 499 after the loop.
                    if (i > 0 && i % 1000 == 0)
                    {
                        rowFlag = m_devServer.SetDeviceData(tableName, builder.ToString(),"");
                        // A negative device result ends the import at once and returns that code,
                        // so the rows after this batch are never sent.
                        if (rowFlag < 0)
                        {
                            return rowFlag;
                        }
                        else
                        {
                            // A fresh builder keeps the next batch from resending rows that have
                            // already been sent.
                            builder = new System.Text.StringBuilder();
                        }
                    }
                }
                try
                {
                    // The builder is empty only when the last row fell exactly on a flush index,
                    // as with 1001 rows. In that case the method returns 0 instead of the earlier
                    // batch's result.
                    if (!string.IsNullOrEmpty(builder.ToString()))
                    {
                        rowFlag = m_devServer.SetDeviceData(tableName, builder.ToString(),"");
                        return rowFlag;
                    }
                    else
                    {
                        return  0;
                    }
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
        /// 获取记录
        /// </summary>
        /// <param name="ret"></param>
        /// <returns></returns>
        public List<ObjTemplateV10> GetList(ref int ret)
        {
            // Empty filter and options ask the base query for every row in the table.
            return this.GetList("","",ref ret);
        }
        /// <summary>
        /// 获得记录
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="options"></param>
        /// <returns></returns>
        public List<ObjTemplateV10> GetList(string filter, string options, ref int ret)
        {
            // The base query runs against this table. Rows that are not ObjTemplateV10 are dropped
            // when the list is converted.
            List<object> baseList = GetList(filter, options,tableName, ref ret);
            // When the base returns null or no rows, the result is null, not an empty list, so
            // callers must check for null.
            if (baseList != null && baseList.Count > 0)
            {
                List<ObjTemplateV10> list = new List<ObjTemplateV10>();
                for (int i = 0; i < baseList.Count; i++)
                {
                    if (baseList[i] is ObjTemplateV10)
                    {
                        list.Add(baseList[i] as ObjTemplateV10);
                    }
                }
                return list;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Returns a new, empty ObjTemplateV10 on every call.
        /// </summary>
        public override object GetModelEvent()
        {
            ObjTemplateV10 item = new ObjTemplateV10();
            return item;
        }
        /// <summary>
        /// 获取设备上存储的指纹总数
        /// </summary>
        /// <returns></returns>
        public int GetAllCount()
        {
            try
            {
                // Empty filter and options count every row in the table.
                int count = m_devServer.GetDeviceDataCount(tableName, @"", "");
                return count;
            }
            catch
            {
                return m_errorNo;
            }
        }

        /// <summary>
        /// 获取设备上存储的指纹总数
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="options"></param>
        /// <returns></returns>
        public int GetAllCount(string filter, string options)
        {
            try
            {
                // Filter and options are passed through unchanged, so their syntax is whatever
                // GetDeviceDataCount accepts.
                int count = m_devServer.GetDeviceDataCount(tableName, filter, options);
                return count;
            }
            catch
            {
                return m_errorNo;
            }
        }
        #endregion

        #region IDALBase<ObjTemplateV10> 成员
        /// <summary>
        /// 删除一个模板
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public int Delete(ObjTemplateV10 model)
        {
            if (model != null)
            {
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                // The filter matches one template only: it needs both the finger index and the
                // user's Pin to match.
                builder.Append(@"FingerID=" + (int)model.FingerID + "\t");
                builder.Append(@"Pin=" + model.Pin);

                try
                {
                    int deleteRet = m_devServer.DeleteDeviceData(tableName, builder.ToString(),"");
                    return deleteRet;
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
        /// 删除一批指纹
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public int Delete(List<ObjTemplateV10> list)
        {
            if (list != null && list.Count > 0)
            {
                ObjTemplateV10 model = null;
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                // Tracks the Pins already written, so each user appears only once in the filter.
                List<string> pinList = new List<string>();
                for (int i = 0; i < list.Count; i++)
                {
                    model = list[i];
                    // Each filter line holds only a Pin, so every finger template of every listed
                    // user is removed. Null or empty Pins are skipped rather than sent.
                    if (!string.IsNullOrEmpty(model.Pin) && !pinList.Contains(model.Pin))
                    {
                        builder.Append(@"Pin=" + model.Pin + "\r\n"); ;
                        pinList.Add(model.Pin);
                    }
                }
                try
                {
                    // With no PIN to send nothing is deleted, since an empty filter clears the
                    // whole table.
                    if (builder.Length == 0)
                    {
                        return 0;
                    }
                    int ret = m_devServer.DeleteDeviceData(tableName,builder.ToString(),"");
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
        /// Sends the empty filter that the list overload refuses to send, so this call clears the
        /// templatev10 table.
        /// </summary>
        public int Delete()
        {
            try
            {
                int ret = m_devServer.DeleteDeviceData(tableName, "", "");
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
