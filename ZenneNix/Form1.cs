/*
 * Update dialog: the OK button hands the update's file list to a DownServer and starts it, and the
 * label shows the latest chunk, error message or result. Download events come from worker threads,
 * so each handler re-posts itself to the UI thread with BeginInvoke. When every file is
 * downloaded, the files are installed one by one with rollback, then the new version is saved and
 * the saved progress and downloaded files are removed.
 */
using System;
using System.Windows.Forms;

namespace ZenneNix
{
    public partial class Form1 : Form
    {
        DownServer down = new DownServer();

        UpdateInfo m_upinfo = null;
        /// <summary>
        /// Set on the first OK click so later clicks do not start a second download.
        /// </summary>
        bool m_started = false;
        public Form1(UpdateInfo upinfo)
        {
            InitializeComponent();
            m_upinfo = upinfo;
        }
        #region "消息"
        private void btn_ok_Click(object sender, EventArgs e)
        {
            if (m_started)
                return;
            m_started = true;
            down.FilishEvent += new EventHandler(down_FilishEvent);
            down.ExcaptionEvent += new EventHandler(down_ExcaptionEvent);
            down.GetFileEvent += new DownServer.GetFileHandle(down_GetFileEvent);
            for (int i = 0; i < m_upinfo.FileList.Count; i++)
            {
                down.FileList.Add(m_upinfo.FileList[i]);
            }
            // The current shared RangeSize is passed back in, so OnStart keeps it unless BackInit
            // restores a different size from saved chunks.
            down.OnStart(AppSite.Instance.Ver, DownFileServer.m_helper.RangeSize,AppSite.Instance.Lan, AppSite.Instance.GetFileUrl, AppSite.Instance.UpdateUrl);
        }

        /// <summary>
        /// Ignored once the form is hidden or disposed; off the UI thread the call is re-posted,
        /// and the checks run again when it arrives.
        /// </summary>
        void down_GetFileEvent(FileModel file, DownFileInfo info)
        {
            if (!this.Visible || this.IsDisposed)
                return;

            if (this.InvokeRequired)
            {
                DownServer.GetFileHandle stop = new DownServer.GetFileHandle(down_GetFileEvent);
                this.BeginInvoke(stop, new object[] { file, info });
            }
            else
            {
                 lb_info.Text = file.FileID+"-"+ file.Name+"-"+info.RangeIndex;
            }
        }
        /// <summary>
        /// The exception arrives as sender, not in e; a sender that is not an Exception leaves the
        /// label unchanged.
        /// </summary>
        void down_ExcaptionEvent(object sender, EventArgs e)
        {
            if (!this.Visible || this.IsDisposed)
                return;

            if (this.InvokeRequired)
            {
                EventHandler stop = new EventHandler(down_ExcaptionEvent);
                this.BeginInvoke(stop, new object[] { sender, e });
            }
            else
            {
                if (sender != null)
                {
                    Exception ex = sender as Exception;
                    if (ex != null)
                    {
                        lb_info.Text=ex.Message;
                    }
                }

            }
        }
        void down_FilishEvent(object sender, EventArgs e)
        {
            if (!this.Visible || this.IsDisposed)
                return;

            if (this.InvokeRequired)
            {
                EventHandler stop = new EventHandler(down_FilishEvent);
                this.BeginInvoke(stop, new object[] { sender, e });
            }
            else
            {
                // 全部下载完成: install every file; if one fails, put back those already installed.
                System.Collections.Generic.List<FileModel> copied = new System.Collections.Generic.List<FileModel>();
                // If file 3 fails to copy, files 1 and 2 are put back with BackFile, the failed
                // file is not, and the version stays unsaved.
                for (int i = 0; i < m_upinfo.FileList.Count; i++)
                {
                    if (!FileHelper.CopyFile(m_upinfo.FileList[i]))
                    {
                        for (int j = 0; j < copied.Count; j++)
                        {
                            FileHelper.BackFile(copied[j]);
                        }
                        lb_info.Text = "install failed: " + m_upinfo.FileList[i].FileName;
                        return;
                    }
                    copied.Add(m_upinfo.FileList[i]);
                }
                // The version is saved and cleanup runs only after a full install, so a failed
                // install leaves the saved progress in place.
                AppSite.Instance.Ver = m_upinfo.Ver;
                AppSite.Instance.Save();
                FileHelper.DeleteDownFileInfos();
                FileHelper.DeleteFileModels();
                // The joined files and their backups are no longer needed once all are installed.
                System.IO.Directory.Delete(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\updateDowns\\Files", true);
                lb_info.Text = "finish";
                // Handlers are removed only on success; after a failed install they stay attached.
                down.FilishEvent -= down_FilishEvent;
                down.ExcaptionEvent -= down_ExcaptionEvent;
                down.GetFileEvent -= down_GetFileEvent;
            }
        }
        #endregion

        /// <summary>
        /// OnStop blocks the UI thread for about a second before the form closes.
        /// </summary>
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            down.OnStop();
            this.Close();
        }
    }
}
