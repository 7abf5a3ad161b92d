using System;
using System.ComponentModel.Design;

namespace OBMEVAN.Framework
{
    /// <summary>
    /// 应用程序: 服务容器, 以及数据库连接字符串
    /// </summary>
    public interface IApplication : IServiceContainer
    {
        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        string ConnectionString { get; set; }

        /// <summary>
        /// 连接字符串改变事件
        /// </summary>
        event EventHandler ConnectionStringCahengedEvent;
    }
}
