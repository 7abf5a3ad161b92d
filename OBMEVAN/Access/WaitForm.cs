/*
 * Single progress window reused across long operations. Each public method re-invokes itself on
 * the UI thread when InvokeRequired, so a worker thread can drive it. The usual order is ShowEx to
 * clear old text and show, then ShowProgress and ShowInfos during the work. The work ends with
 * HideEx(true) to reset and hide, or HideEx(false) to leave the results visible with a close box.
 * A user close only hides the window, so the instance survives.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace OBMEVAN.Access
{
    /// <summary>
    /// 等待窗体: 显示进度和处理信息(单例, 可从工作线程调用)
    /// </summary>
    public class WaitForm : Form
    {
        private static WaitForm m_instance = null;
        private ProgressBar m_progress;
        private TextBox m_infos;

        public static WaitForm Instance
        {
            get
            {
                // A disposed instance is replaced with a new one.
                if (m_instance == null || m_instance.IsDisposed)
                {
                    m_instance = new WaitForm();
                }
                return m_instance;
            }
        }

        private WaitForm()
        {
            this.Text = "";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new Size(420, 160);
            m_progress = new ProgressBar();
            m_progress.Dock = DockStyle.Top;
            m_progress.Minimum = 0;
            m_progress.Maximum = 100;
            m_infos = new TextBox();
            m_infos.Multiline = true;
            m_infos.ReadOnly = true;
            m_infos.ScrollBars = ScrollBars.Vertical;
            m_infos.Dock = DockStyle.Fill;
            this.Controls.Add(m_infos);
            this.Controls.Add(m_progress);
            // 创建句柄, 以便工作线程调用时可以转到界面线程
            IntPtr handle = this.Handle;
        }

        /// <summary>
        /// 显示进度
        /// </summary>
        public void ShowProgress(int percent)
        {
            if (InvokeRequired)
            {
                // Invoke blocks the worker until the UI thread has run the update.
                Invoke(new MethodInvoker(() => ShowProgress(percent)));
                return;
            }
            // Out-of-range values are clamped: 130 shows 100, and -5 shows 0.
            m_progress.Value = Math.Max(0, Math.Min(100, percent));
        }

        /// <summary>
        /// 显示信息
        /// </summary>
        public void ShowInfos(string info)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => ShowInfos(info)));
                return;
            }
            m_infos.AppendText(info + Environment.NewLine);
        }

        /// <summary>
        /// 显示窗体, 清空上次的信息
        /// </summary>
        public void ShowEx()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(ShowEx));
                return;
            }
            m_infos.Clear();
            // ShowEx hides the close box again, in case an earlier HideEx(false) turned it on.
            this.ControlBox = false;
            // 隐藏过的窗体再显示时重新置顶 (Mono 隐藏窗体时丢失置顶)
            this.TopMost = false;
            this.TopMost = true;
            this.Show();
        }

        /// <summary>
        /// 结束处理: clear 时清空并隐藏; 否则保留信息和进度, 由用户关闭窗体
        /// </summary>
        public void HideEx(bool clear)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => HideEx(clear)));
                return;
            }
            if (clear)
            {
                m_infos.Clear();
                m_progress.Value = 0;
                this.Hide();
            }
            else
            {
                // Only the close box is enabled; the text and progress stay until the user closes
                // the window or the next ShowEx runs.
                this.ControlBox = true;
            }
        }

        /// <summary>
        /// 用户关闭时只隐藏, 窗体留待下次使用
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Only a user close is cancelled; closes for other reasons, such as application
                // exit, go ahead.
                e.Cancel = true;
                this.Hide();
            }
        }
    }
}
