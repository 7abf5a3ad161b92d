using System;
using System.Windows.Forms;

namespace ZenneNix
{
    static class Program
    {
        /// <summary>
        /// Reads AppSite.Xml beside the program, asks the update server for the files of a newer
        /// version and, when there are any, shows Form1 with them.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            AppSite site = AppSite.Instance;
            DownFileServer.m_helper.Ver = site.Ver;
            DownFileServer.m_helper.Lan = site.Lan;
            DownFileServer.m_helper.GetFileInfoUrl = site.GetFileUrl;
            DownFileServer.m_helper.GetUpdateInfoUrl = site.UpdateUrl;
            UpdateInfo info = DownFileServer.m_helper.GetUpdateInfo();
            if (info == null || info.FileList.Count == 0)
                return;
            Application.Run(new Form1(info));
        }
    }
}
