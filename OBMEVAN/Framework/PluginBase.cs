using System;
using System.Reflection;

namespace OBMEVAN.Framework
{
    /// <summary>
    /// 插件基类
    /// </summary>
    public abstract class PluginBase
    {
        /// <summary>
        /// 宿主应用程序
        /// </summary>
        public IApplication Application { get; set; }

        /// <summary>
        /// 插件所在程序集
        /// </summary>
        public Assembly PlugAssembly { get; set; }

        /// <summary>
        /// 加载
        /// </summary>
        public virtual void Load()
        {
        }

        /// <summary>
        /// 卸载
        /// </summary>
        public virtual void UnLoad()
        {
        }
    }
}
