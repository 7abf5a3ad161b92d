using System;
using System.Windows.Forms;
using OBMEVAN.Framework;

namespace OBMEVAN.Access
{
    /// <summary>
    /// 主窗体
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// 应用程序(服务容器)
        /// </summary>
        public static IApplication _ia;

        public MainForm()
        {
            this.Text = "OBMEVAN";
            this.ClientSize = new System.Drawing.Size(1000, 640);
            this.StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
