/*
 * Gives device data classes a shared device-server handle and a generic table reader. The
 * constructor takes the IDeviceServer from the application's services, or creates a DevServer and
 * registers it there so later instances reuse it. GetList reads a whole table from the device into
 * one buffer, cuts it into slices at line breaks, takes the first line as the column header and
 * fills one model per following row through Utils.DataConvert.InitModel. Models come from
 * GetModelEvent, which subclasses override; the base version returns null, so no rows are kept.
 */
using System;
using System.Collections.Generic;
using System.Text;
using OBMEVAN.Framework;
using System.ComponentModel.Design;

namespace OBMEVAN.MachinesManager
{
    /// <summary>
    /// 基类
    /// </summary>
    public class BaseServer
    {

        /// <summary>
        /// 服务IocContainer
        /// </summary>
        protected OBMEVAN.Data.IDAL.PullSDK.IDeviceServer m_devServer = null;

        /// <summary>
        /// ZK.Framework application
        /// </summary>
        protected IApplication m_application = null;
        /// <summary>
        /// ZK.Framework application
        /// </summary>
        public virtual IApplication Application { get { return m_application; } set { m_application = value; } }

        /// <summary>
        /// 构造函数
        /// </summary>
        public BaseServer(IApplication ia)
        {
            m_application = ia;
            if (m_application != null)
            {
                object obj = m_application.GetService(typeof(OBMEVAN.Data.IDAL.PullSDK.IDeviceServer));
                if (obj != null)
                {
                    m_devServer = obj as OBMEVAN.Data.IDAL.PullSDK.IDeviceServer;
                }
                else
                {
                    // Registering the new DevServer lets later BaseServer objects on the same
                    // application find it through GetService. This cast needs the application to
                    // also implement IServiceContainer.
                    DevServer tmpTest = new DevServer();
                    ((IServiceContainer)Application).AddService(typeof(OBMEVAN.Data.IDAL.PullSDK.IDeviceServer), tmpTest);
                    m_devServer = tmpTest;
                }
            }
        }

        /// <summary>
        /// 获取数据集合
        /// </summary>
        /// <param name="filter">过滤条件</param>
        /// <param name="options">选项</param>
        /// <param name="tableName">数据表名</param>
        public List<object> GetList(string filter, string options, string tableName, ref int ret)
        {
            byte[] buffer = null;
            string[] arrayStr = null;
            string head = null;
            List<object> lstModel = new List<object>();

            try
            {
                // ret carries the device read's result. A negative value means failure and null is
                // returned; null is also returned when anything throws.
                ret = 0;
                // 80 * 1024 * 1024 = 83,886,080 bytes, the most the device call may fill. The call
                // is given a reference to the first element.
                int BufferSize = 80 * 1024 * 1024;
                buffer = new byte[BufferSize];
                string columns = "*";

                ret = m_devServer.GetDeviceData(ref buffer[0], BufferSize, tableName, columns, filter, options);


                if (ret >= 0)
                {
                    // True is passed only for the ssrface7 table, matched in any letter case. The
                    // returned buffer replaces the raw one for the slicing below.
                    buffer = Utils.DataConvert.GetDataBuffer(buffer, tableName.ToLower() == "ssrface7", "\r\n");

                    int startPos = 0;
                    int endIndex;
                    string aRecord;
                    bool headIsFirst = true;

                    // Each slice is cut at the first CR or LF at or after startPos + 100,000, so
                    // no row is split. Example: 250,000 bytes with breaks at 100,020 and 200,100
                    // give slices 0–100,019, 100,020–200,099 and the remainder.
                    var standardSliceSize = 100000;

                    do
                    {
                        aRecord = "";
                        endIndex = -1;
                        if (buffer.Length - startPos > standardSliceSize)
                        {
                            for (int j = startPos + standardSliceSize; j < buffer.Length; j++)
                            {
                                if (buffer[j] == '\r' || buffer[j] == '\n')
                                {
                                    endIndex = j;
                                    aRecord = Encoding.Default.GetString(buffer, startPos, endIndex - startPos);
                                    // startPos stays on the break character itself; the next
                                    // slice's split discards it as an empty entry.
                                    startPos = endIndex;
                                    break;
                                }
                            }
                            if (endIndex < 0)
                            {
                                aRecord = Encoding.Default.GetString(buffer, startPos, buffer.Length - startPos);
                                startPos = buffer.Length;
                            }
                        }
                        else
                        {
                            aRecord = Encoding.Default.GetString(buffer, startPos, buffer.Length - startPos);
                            startPos = buffer.Length;
                        }


                        if (!string.IsNullOrEmpty(aRecord))
                        {
                            arrayStr = aRecord.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                            if (headIsFirst)
                            {
                                // The first slice's first line becomes the header used for the
                                // rows of every slice.
                                head = arrayStr[0];
                            }
                            // A first slice holding only the header yields no models; a later
                            // slice has no header, so one row there is a model too.
                            if (arrayStr != null && arrayStr.Length > (headIsFirst ? 1 : 0))
                            {
                                for (int i = headIsFirst ? 1 : 0; i < arrayStr.Length; i++)
                                {
                                    object modelTmp = GetModelEvent();
                                    if (modelTmp != null)
                                    {
                                        Utils.DataConvert.InitModel(modelTmp, head, arrayStr[i]);
                                        lstModel.Add(modelTmp);
                                    }
                                }
                            }
                            headIsFirst = false;
                        }
                    } while (startPos < buffer.Length);

                    return lstModel;
                }
            }
            catch { }
            finally { buffer = null; }
            return null;
        }

        /// <summary>
        /// Called once per row by GetList. Overrides return a new empty model to be filled.
        /// </summary>
        public virtual object GetModelEvent()
        {
            return null;
        }
    }
}
