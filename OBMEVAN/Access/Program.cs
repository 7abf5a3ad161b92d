/*
 * Starts the program. It builds an ApplicationBase whose connection string points at OBMEVAN.mdb
 * in the data directory, then loads the OleDb data plug-in and the machines-manager plug-in into
 * it. The result is stored in MainForm._ia before the main window runs, and Main passes the
 * program's startup folder as the data directory.
 */
using System;
using System.IO;
using System.Windows.Forms;
using OBMEVAN.ConfigManager;
using OBMEVAN.Framework;
using OBMEVAN.Data.OleDbDAL;
using OBMEVAN.MachinesManager;

namespace OBMEVAN.Access
{
    public static class Program
    {
        /// <summary>
        /// Access 数据库文件名(程序目录下)
        /// </summary>
        public const string DatabaseFile = "OBMEVAN.mdb";

        /// <summary>
        /// 启动: 读取配置, 建立应用程序, 加载插件, 显示主窗体
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            MainForm._ia = CreateApplication(Application.StartupPath);
            Application.Run(new MainForm());
        }

        /// <summary>
        /// 建立应用程序并加载插件
        /// </summary>
        public static IApplication CreateApplication(string dataDir)
        {
            AppSite site = AppSite.Instance;
            ApplicationBase app = new ApplicationBase();
            // Uses the Jet 4.0 OLE DB provider; a data directory of C:\App gives Data
            // Source=C:\App\OBMEVAN.mdb.
            app.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path.Combine(dataDir, DatabaseFile);

            OleDalPlug oleDalPlug = new OleDalPlug();
            // Each plug-in is given the application before Load is called.
            oleDalPlug.Application = app;
            oleDalPlug.Load();

            MachinesManagerPlug machinesManagerPlug = new MachinesManagerPlug();
            machinesManagerPlug.Application = app;
            machinesManagerPlug.Load();
            return app;
        }
    }
}
