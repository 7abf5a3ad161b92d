/*
 * Top-level window filled by the EmpGroupList control. Program.Main sets the static _ia before
 * this form is created, and the forms and data classes of this program take their services from
 * it.
 */
using System;
using System.Windows.Forms;
using OBMEVAN.Framework;
using OBMEVAN.Access.door;

namespace OBMEVAN.Access
{
    /// <summary>
    /// 主窗体: 显示多卡开门人员组界面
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
            EmpGroupList empGroupList = new EmpGroupList();
            empGroupList.Dock = DockStyle.Fill;
            this.Controls.Add(empGroupList);
        }
    }
}
