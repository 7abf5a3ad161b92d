/*
 * Acts as the application's service container, inherited from ServiceContainer. It also holds the
 * database connection string and notifies subscribers each time it changes.
 */
using System;
using System.ComponentModel.Design;

namespace OBMEVAN.Framework
{
    /// <summary>
    /// 应用程序: 服务容器与连接字符串
    /// </summary>
    public class ApplicationBase : ServiceContainer, IApplication
    {
        private string m_connectionString = "";

        /// <summary>
        /// 连接字符串改变事件
        /// </summary>
        public event EventHandler ConnectionStringCahengedEvent;

        /// <summary>
        /// 数据库连接字符串, 改变时触发 ConnectionStringCahengedEvent
        /// </summary>
        public string ConnectionString
        {
            get { return m_connectionString; }
            set
            {
                // Uses ordinal string equality, so assigning the current value raises no event;
                // this includes the initial empty string.
                if (m_connectionString == value)
                {
                    return;
                }
                // The new value is stored before the event fires, so handlers read it.
                m_connectionString = value;
                if (ConnectionStringCahengedEvent != null)
                {
                    ConnectionStringCahengedEvent(this, EventArgs.Empty);
                }
            }
        }
    }
}
